using UnityEngine;
using UnityEngine.UI;

public class UIAdjuster : MonoBehaviour
{
	public GameObject healthUIGameObj;
	public GameObject scoreTextGameObj;
	public GameObject taskText1GameObj;
	public GameObject taskText2GameObj;

	public GameObject imageMeatGameObj;
	public GameObject imageStarGameObj;
	public GameObject imageSnowflakeGameObj;	

	int screenHeight;
	int distanceFromTop;

	void Awake(){
		RectTransform rt = healthUIGameObj.GetComponent<RectTransform>(); 
		RectTransform rt2 =scoreTextGameObj.GetComponent<RectTransform>(); 
		RectTransform rt3 =taskText1GameObj.GetComponent<RectTransform>(); 
		RectTransform rt4 =taskText2GameObj.GetComponent<RectTransform>(); 

		RectTransform rt5 = imageMeatGameObj.GetComponent<RectTransform>(); 
		RectTransform rt6 = imageStarGameObj.GetComponent<RectTransform>(); 
		RectTransform rt7 = imageSnowflakeGameObj.GetComponent<RectTransform>(); 

		screenHeight = Screen.height;
		distanceFromTop = (2*screenHeight)/16;

		rt2.anchoredPosition = new Vector2 (rt2.anchoredPosition.x,-distanceFromTop);
		rt.anchoredPosition = new Vector2 (rt.anchoredPosition.x,-distanceFromTop);
		rt3.anchoredPosition =new Vector2 (rt3.anchoredPosition.x,-distanceFromTop);

		rt4.anchoredPosition = new Vector2 (rt4.anchoredPosition.x,-distanceFromTop-70);

		AdjustImageAnchoredPosition(rt5);
		AdjustImageAnchoredPosition(rt6);
		AdjustImageAnchoredPosition(rt7);
	}

	void AdjustImageAnchoredPosition(RectTransform rt){
		rt.anchoredPosition = new Vector2 (rt.anchoredPosition.x,-distanceFromTop-30);
	}
}
