// Stand-in for the Facebook SDK's InitDelegate, not the real Facebook SDK.
public delegate void InitDelegate();
