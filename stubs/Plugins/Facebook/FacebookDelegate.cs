// Stand-in for the Facebook SDK's FacebookDelegate, not the real Facebook SDK.
public delegate void FacebookDelegate(FBResult result);
