/*
 * Leapfrogs two terrain pieces so the ground seems endless. Each time this object's trigger meets
 * a SideEndTag collider, a counter picks which terrain to push 2000 units ahead on z and which of
 * two side-end controllers to activate.
 */
using UnityEngine;
public class SceneryScroller : MonoBehaviour
{
   
	public GameObject terrain1;
	public GameObject terrain2;

	public GameObject sideEndController1;
	public GameObject sideEndController2;
    int groundCount;
	GameObject previous_terrain;
    float moveValue = 2000;

	void Start()
	{
          groundCount = 0;
        previous_terrain = terrain2;
	}

    /// <summary>
    /// The first hit (count 1) only swaps the controllers. From the second hit on, an even count
    /// moves terrain1 and an odd count moves terrain2; previous_terrain starts as terrain2 so that
    /// count 2 moves terrain1.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.CompareTag("SideEndTag"))
        {
            groundCount++;
            if (groundCount >= 2)
            {
                MoveTerrainForward();
            }
            else
            {
                SetActiveStatus(sideEndController2, sideEndController1);
            }
        }
    }

    private void MoveTerrainForward()
    {
        GameObject terrain_toUse = null;
        GameObject sideCont_toUse = null;
        GameObject sideCont_toClose = null;
        if(groundCount % 2 == 0){
            terrain_toUse = terrain1;
            sideCont_toUse = sideEndController1;
            sideCont_toClose = sideEndController2;
        }else{
            terrain_toUse = terrain2;
            sideCont_toUse = sideEndController2;
            sideCont_toClose = sideEndController1;
        }

        // If the chosen terrain was the last one moved, nothing changes and the count steps back,
        // so the same piece is never moved twice in a row.
        if (previous_terrain != terrain_toUse)
        {
            previous_terrain = terrain_toUse;

            terrain_toUse.transform.position = new Vector3(terrain_toUse.transform.position.x,
               terrain_toUse.transform.position.y, terrain_toUse.transform.position.z + moveValue);

            SetActiveStatus(sideCont_toUse, sideCont_toClose);
        }else
        {
            groundCount--;
        }
    }

    private void SetActiveStatus(GameObject activeObj, GameObject passivateObj)
    {
        activeObj.SetActive(true);
        passivateObj.SetActive(false);
    }
}
