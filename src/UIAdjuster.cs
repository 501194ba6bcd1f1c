/*
 * Sets the vertical positions of the HUD elements from the screen height when the object wakes.
 * The score, health and first task text are moved down by one eighth of the screen height. The
 * second task text sits 70 units lower and the three item images sit 30 units lower. Horizontal
 * positions stay unchanged.
 */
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
		RectTransform healthUIRect = healthUIGameObj.GetComponent<RectTransform>(); 
		RectTransform scoreTextRect =scoreTextGameObj.GetComponent<RectTransform>(); 
		RectTransform taskText1Rect =taskText1GameObj.GetComponent<RectTransform>(); 
		RectTransform taskText2Rect =taskText2GameObj.GetComponent<RectTransform>(); 

		RectTransform imageMeatRect = imageMeatGameObj.GetComponent<RectTransform>(); 
		RectTransform imageStarRect = imageStarGameObj.GetComponent<RectTransform>(); 
		RectTransform imageSnowflakeRect = imageSnowflakeGameObj.GetComponent<RectTransform>(); 

		screenHeight = Screen.height;
		// The division is integer, so a 1080-pixel screen gives 2160 / 16 = 135, and a 1000-pixel
		// screen gives 125 after truncation.
		distanceFromTop = (2*screenHeight)/16;

		scoreTextRect.anchoredPosition = new Vector2 (scoreTextRect.anchoredPosition.x,-distanceFromTop);
		healthUIRect.anchoredPosition = new Vector2 (healthUIRect.anchoredPosition.x,-distanceFromTop);
		taskText1Rect.anchoredPosition =new Vector2 (taskText1Rect.anchoredPosition.x,-distanceFromTop);

		// With 135, this text ends up at -205, below the first task text.
		taskText2Rect.anchoredPosition = new Vector2 (taskText2Rect.anchoredPosition.x,-distanceFromTop-70);

		AdjustImageAnchoredPosition(imageMeatRect);
		AdjustImageAnchoredPosition(imageStarRect);
		AdjustImageAnchoredPosition(imageSnowflakeRect);
	}

	void AdjustImageAnchoredPosition(RectTransform rt){
		// With 135, each image ends up at -165. Values are anchored offsets, so the result depends
		// on each element's anchor setup.
		rt.anchoredPosition = new Vector2 (rt.anchoredPosition.x,-distanceFromTop-30);
	}
}
