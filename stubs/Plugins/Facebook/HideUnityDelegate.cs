// Stand-in for the Facebook SDK's HideUnityDelegate, not the real Facebook SDK.
public delegate void HideUnityDelegate(bool isUnityShown);
