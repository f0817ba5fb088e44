/// <summary>
/// Names of the shaders that units switch to, passed to Shader.Find.
/// </summary>
public static class ShaderManager
{
	/// <summary>
	/// Multiplies the texture with the vertex color: the normal unit look and damage tint.
	/// </summary>
	public static string TintVertexColor = "Custom/TintVertexColor";

	/// <summary>
	/// Draws the unit in gray (petrified, dead).
	/// </summary>
	public static string GaryScaleColor = "Custom/GrayScaleColor";
}
