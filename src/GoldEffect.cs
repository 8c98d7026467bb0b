/*
 * Plays a collect animation: setOpen picks the gold or diamond prefab by type, moves this object
 * onto the matching text target, and spawns numberGold copies scattered around spawnPos. Each
 * frame, Update counts down the shared PanelPublic_LuckyBox.timeFly and pulls every listed copy
 * toward this object's position. While timeFly is above 0.5, a copy that enters this object's
 * trigger is sent back to a random point near spawnPos, so the copies keep looping until the timer
 * runs low. setOpen has to run before anything moves, since listObject starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldEffect : MonoBehaviour {

	public int numberGold = 20;//số lượng vàng
    public GameObject GoldTarget;//TextGold
	public GameObject DiamodTarget;//Diamod Text
    public float speed = 2;//Speed move
    public GameObject spawnPos;//Điểm bắt đầu thu thập

    public GameObject goldObject;//Vàng effect
    public GameObject diamondObject;//Đá qúy effect 

    public float offSetRange = 1.5f;//Khoảng random vị trí
    
    public int type;//Loại effect
    
    private List<GameObject> listObject = new List<GameObject>();
    
    private GameObject tempObject;//GameObject temp to spawn effect

	// Use this for initialization
	void Start () {
		
	}

    public void setOpen()
    {
        // Type 0 means gold and 1 means diamond; any other value keeps the previous tempObject and
        // position.
        if (type == 0)
        {
            tempObject = goldObject;
            transform.position = GoldTarget.transform.position;
        }
		else if (type == 1)
        {tempObject = diamondObject;
			transform.position = DiamodTarget.transform.position;
		}
        // Clearing only drops the references, so copies from an earlier call stay under spawnPos
        // but are no longer moved.
        listObject.Clear();
        spawnObject();
    }

    //Update every frame
    void Update () {
        PanelPublic_LuckyBox.timeFly -= Time.deltaTime;
        moveObject();
    }

    //spawn all effects
    void spawnObject()
    {
        for(int i = 0; i < numberGold; ++i)
        {
            // Each copy lands up to offSetRange away on x and y, so 1.5 scatters the copies over a
            // 3 by 3 square around spawnPos.
            Vector2 offSet = new Vector2(Random.Range(-offSetRange, offSetRange), 
                                         Random.Range(-offSetRange, offSetRange));

            GameObject objectTemp = (GameObject)Instantiate(tempObject,(Vector2)spawnPos.transform.position + offSet, Quaternion.identity);
            objectTemp.transform.parent = spawnPos.transform;
            // Setting the parent keeps the world scale, so localScale is reset to 1 to undo any
            // scale inherited from spawnPos.
            objectTemp.transform.localScale = new Vector3(1f,1f,1f);

            listObject.Add(objectTemp);
            
        }
    }

    //Move effect to text target
    void moveObject()
    {
        // MoveTowards caps each step at speed * deltaTime and never overshoots, so at speed 2 and
        // 60 fps a copy moves about 0.033 units per frame.
        float moveSpeed = speed * Time.deltaTime;
        foreach(GameObject obj in listObject)
        {
            UIWidget widget = obj.GetComponent<UIWidget>();
            widget.depth = 56;

            obj.transform.position = Vector3.MoveTowards(obj.transform.position, transform.position, moveSpeed);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
     {
         if (PanelPublic_LuckyBox.timeFly > 0.5f)
         {
             Vector2 offSet = new Vector2(Random.Range(-offSetRange, offSetRange),
                                      Random.Range(-offSetRange, offSetRange));
             coll.gameObject.transform.position = (Vector2)spawnPos.transform.position + offSet;
         }

     }

}
