using UnityEngine;

public class NitroFire : MonoBehaviour
{
	private Material material;

	private Transform cameraTransform;

	private Transform fireTransform;

	private Transform parentTransform;

	private void Start()
	{
		this.material = base.gameObject.renderer.material;
		this.cameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
		this.fireTransform = base.transform;
		this.parentTransform = this.fireTransform.parent;
	}

	private void Update()
	{
		Vector2 offset = this.material.mainTextureOffset;
		// Steps one of 16 cells each frame, wrapping to (0, 0).
		offset.x = offset.x + 0.25f;
		if (offset.x >= 1f)
		{
			offset.x = 0f;
			offset.y = offset.y + 0.25f;
			if (offset.y >= 1f)
			{
				offset.y = 0f;
			}
		}
		this.material.mainTextureOffset = offset;
		Vector3 cameraLocal = this.parentTransform.InverseTransformPoint(this.cameraTransform.position);
		// Radians to degrees, measured from the parent's Y axis toward X; a camera at local (1, 1)
		// gives 45. A turn about Z by the negative angle brings the local Y axis toward the camera.
		float angle = Mathf.Atan2(cameraLocal.x, cameraLocal.y) * Mathf.Rad2Deg;
		Vector3 euler = this.fireTransform.localEulerAngles;
		euler.z = -angle;
		this.fireTransform.localEulerAngles = euler;
	}
}
