// Stand-in for Prime31's GoogleSkuInfo (Google in-app billing plug-in), not the real plug-in.
public class GoogleSkuInfo
{
}
