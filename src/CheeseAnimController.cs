/*
 * Toggles the GameManager.isAnimation flag that Room1Controller's tap handlers check, so taps are
 * ignored between StartAnimation and FinishAnimation; SetSE plays the eat sound.
 */
using UnityEngine;

public class CheeseAnimController : MonoBehaviour
{
	private GameManager gameManager;
    
	// Start is called before the first frame update
	void Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	void Update()
	{
    
	}

	void StartAnimation()
	{
		gameManager.isAnimation = true;
	}

	void FinishAnimation()
	{
		gameManager.isAnimation = false;
	}

	void SetSE()
	{
		Sound.PlaySE("eat", 1f);
	}
}
