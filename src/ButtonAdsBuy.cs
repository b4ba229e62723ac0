/*
 * Shows a button that starts the disable-ads purchase when a click's raycast hits a collider
 * tagged "ba". SetStatusDisplay stores the wanted visibility in a static flag, which ShowButton
 * reapplies after HideButton.
 */
using UnityEngine;


public class ButtonAdsBuy : MonoBehaviour {
	public static ButtonAdsBuy mc_this;
	static Ray m_ray;
	static RaycastHit m_hit;
	static bool m_statusAdsIsShow;

	public void Init ()
	{
		// Negating the screen's left-edge world x gives the right edge when the camera is centred
		// on x = 0, then the button moves 0.21 inward.
		transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Vector3.zero).x * -1 - 0.21f, 
			 								transform.position.y, transform.position.z);
		HideButton();
		mc_this = this;
	}

	void Update() 
	{
		// Touch buy
		if (Input.GetMouseButtonDown(0)) 
		{
			m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			// Only colliders within 10 units register.
			if(Physics.Raycast(m_ray, out m_hit, 10)) 
			{
				if(m_hit.collider.CompareTag("ba")) 
				{
					YPurchaseBridge.BuyNonConsumable(YPurchaseBridge.NonConsumable.disableads);
				}
			}
		}
	}

	public void SetStatusDisplay(bool _isOpen)
	{
		m_statusAdsIsShow = _isOpen;
		gameObject.SetActive(_isOpen);
	}

	public void ShowButton()
	{
		// Stays hidden until SetStatusDisplay(true), since the flag starts false.
		gameObject.SetActive(m_statusAdsIsShow);
	}

	public void HideButton()
	{
		gameObject.SetActive(false);
	}
}
