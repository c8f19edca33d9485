/*
 * Builds one enemy team row from head prefabs. Each FillTheTeam overload instantiates heads under
 * this object. SetTexture then loads each head's monster icon asynchronously into the head's child
 * named "Texture", and SetCount writes the amount label. SetTeamName sets the name label, and
 * SetRedColor or SetBlueColor shows one of two background sprites and hides the other.
 */
using UnityEngine;
using Logic;
using Logic.LPC;

public class EnemyTeam : MonoBehaviour {
    private LPCMapping enemyMapping;
    public GameObject headPrefab;
    public UILabel nameLabel;
    public UILabel countLabel;
    public UISprite blue;
    public UISprite red;

    public Vector3 startPos;

    public float distance;

    public float depth = 1f;

    /// <summary>
    /// Adds one head per class id in the array. Each head moves i*distance to the left and i*depth
    /// along z. With distance 30 and depth 1, the third head (i=2) sits 60 to the left and 2
    /// further on z.
    /// </summary>
    public void FillTheTeam(LPCArray array) {

        if (array == null)
            return;

        for (int i = 0; i < array.Count; i++) {

            // The count label is cleared inside the loop, so an empty array leaves it as it was.
            countLabel.text = string.Empty;
            GameObject go = GameObjectLoader.InstantiateLayer(headPrefab, this.gameObject.transform);
            go.SetActive(true);

            Vector3 pos = go.transform.localPosition;
            go.transform.localPosition = new Vector3(pos.x - i * distance, pos.y, pos.z + i * depth);
            SetTexture(array[i].AsInt, go);
        }
    }

    public void FillTheTeam(LPCValue v) {

        if (v == null)
            return;

        // Only the first key the mapping enumerates is used, as the class id, and its value is the
        // amount. A null or empty mapping adds no head.
        if (v.AsMapping == null || v.AsMapping.Count <= 0)
            return;
        int classId = 0;
        int ammount = 0;

        foreach (int classid in v.AsMapping.Keys) {

            classId = classid;
            ammount = v.AsMapping[classid].AsInt;
            break;
        }

        GameObject go = GameObjectLoader.InstantiateLayer(headPrefab, this.gameObject.transform);
        go.SetActive(true);
        SetTexture(classId, go);
        SetCount(ammount);
    }

    public void FillTheTeam(int classid, int count) {

        GameObject go = GameObjectLoader.InstantiateLayer(headPrefab, this.gameObject.transform);
        go.SetActive(true);
        SetTexture(classid, go);
        SetCount(count);
    }

    public void SetTeamName(string name) {

        nameLabel.text = name;
    }

    public void SetRedColor() {

        blue.gameObject.SetActive(false);
        red.gameObject.SetActive(true);
    }

    public void SetBlueColor() {

        blue.gameObject.SetActive(true);
        red.gameObject.SetActive(false);
    }

    private void SetTexture(int classId, GameObject head) {
        ResourceCtr.DownLoad(
                TextureLoader.GetMonsterIconbyClassId(classId),
                delegate(UnityEngine.Object ob) {
                    // The icon arrives later, so the head may have been destroyed or may lack its
                    // "Texture" child by then. In either case the icon is dropped.
                    if (head == null || head.transform.FindChild("Texture") == null)
                        return;
                    UITexture texture = head.transform.FindChild("Texture").GetComponent<UITexture>();
              
                    if (ob != null && texture != null) {
                        texture.mainTexture = ob as Texture;
                    }
                }
            );
    }

    private void SetCount(int count) {

       // For example, a count of 3 shows "*3".
       countLabel.text = string.Format("*{0}", count);
    }
}
