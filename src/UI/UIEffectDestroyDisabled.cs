/*
 * Switches off the Animator and all child UISprites whenever this object is disabled.
 */
namespace UI
{
	public class UIEffectDestroyDisabled : UnityEngine.MonoBehaviour
	{
		UnityEngine.Animator animator;

		void OnEnable()
		{
			animator = GetComponent<UnityEngine.Animator>();
		}

		void OnDisable()
		{
			animator.enabled = false;
			// Passing true also collects sprites on inactive children.
			UISprite[] result = GetComponentsInChildren<UISprite>(true);
			for (int i = 0; i < result.Length; ++i) {
				result[i].enabled = false;
			}
		}
	}
}
