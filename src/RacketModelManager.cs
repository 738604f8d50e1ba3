/*
 * A singleton that survives scene loads and holds the inspector-assigned racket prefabs, sprites,
 * materials and flag sprites. On Start it reads the selected racket from SaveData, first granting
 * catalog entry 0 if racket 1 is not recorded as open. It then fills RacketData's static
 * current-racket fields with each base stat plus level times that stat's per-level increase. The
 * RacketModelSet overloads find the parent's last child (ModelCheck), replace it with a fresh
 * prefab instance (ModelSet) and then apply a material to each renderer on the model's direct
 * children (MaterialChenge).
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     RacketModelManager

///    1.ラケットのモデル

///    2.ラケットの画像
/// </summary>
public class RacketModelManager : MonoBehaviour
{
    #region Singleton

    protected static RacketModelManager instance;

    public static RacketModelManager Instance
    {
        get
        {
            // The instance is looked up lazily on first access. If no RacketModelManager is
            // loaded, an error is logged and null is returned, so callers must cope with null.
            if (instance == null)
            {
                instance = (RacketModelManager)FindObjectOfType(typeof(RacketModelManager));

                if (instance == null)
                {
                    Debug.LogError("RacketModelManager Instance Error");
                }
            }

            return instance;
        }
    }

    #endregion Singleton

    public enum RACKETMODEL
    {
        BLACK,
    }

    /// <summary>
    /// ラケットのモデルデータ
    /// </summary>
    [SerializeField]
    private GameObject[] racketModels;
    /// <summary>
    /// ラケットのモデルデータのゲッター
    /// </summary>
    public GameObject[] RacketModels
    {
        get { return racketModels; }
    }

    /// <summary>
    /// ラケット画像
    /// </summary>
    [SerializeField]
    private Sprite[] racketImages;
    /// <summary>
    ///ラケット画像のゲッター
    /// </summary>
    public Sprite[] RacketImages
    {
        get { return racketImages; }
    }
    /// <summary>
    /// ラケットマテリアル
    /// </summary>
    [SerializeField]
    private Material[] racketMaterials;

    /// <summary>
    /// 国旗画像
    /// </summary>
    [SerializeField]
    private Sprite[] countryImageList;
    /// <summary>
    ///国旗画像のゲッター
    /// </summary>
    public Sprite[] CountryImages
    {
        get { return countryImageList;　}
    }


    private void Awake()
    {
        // Keeps this object and its asset arrays alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    // Start is called before the first frame update
    private void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        // The saved selection is used directly as an index into racketModlData, and a value
        // outside it throws IndexOutOfRangeException.
        int racketNumber = SaveData.PlayerSelectRacket;
        // A result of 0 for racket 1 makes RacketIns reset the selection to index 0 and record
        // that racket as open.
        if (SaveData.RacketOpenLoad(1) == 0)
        {
            RacketIns(out racketNumber);
        }
        //保存しているラケットのデータを受け取る
        RacketData.id = RacketData.racketModlData[racketNumber].racketID;
        RacketData.name = RacketData.racketModlData[racketNumber].name;
        RacketData.nameEng = RacketData.racketModlData[racketNumber].nameEng;
        // The level is looked up by racket ID, not by catalog index.
        int level = SaveData.RacketLevelLoad(RacketData.id);
        // Each rank is base plus level times per-level increase. For example, a base of 16.5, an
        // increase of 1.36 and level 3 give 16.5 + 3 × 1.36 = 20.58. At level 0 the rank equals
        // the base.
        RacketData.powerRank = RacketData.racketModlData[racketNumber].power + level * RacketData.racketModlData[racketNumber].powerUPVolume;
        RacketData.spinRank = RacketData.racketModlData[racketNumber].spin + level * RacketData.racketModlData[racketNumber].spinUPVolume;
        RacketData.staminaRank = RacketData.racketModlData[racketNumber].stamina + level * RacketData.racketModlData[racketNumber].staminaUPVolume;
        RacketData.controlRank = RacketData.racketModlData[racketNumber].control + level * RacketData.racketModlData[racketNumber].controlUPVolume;
    }

    public void RacketIns(out int racketNumber)
    {
        racketNumber = 0;
        // Records catalog entry 0's racketID with value 1. That is the same kind of record
        // Initialize checks with RacketOpenLoad.
        SaveData.RacketOpenRecord(RacketData.racketModlData[racketNumber].racketID, 1);
        Debug.Log("ラケット生成");
    }

    /// <summary>
    /// ラケットモデルをセットする
    /// </summary>
    /// <param name="modelNumber"> ラケットのモデル </param>
    /// <param name="racketMaterialNumber"> ラケットのマテリアル</param>
    public void RacketModelSet(int modelNumber,int racketMaterialNumber, GameObject modelParent)
    {
        GameObject model = null;
        ModelCheck(out model, modelParent);

        GameObject insModel;
        ModelSet(model, out insModel, modelNumber, modelParent);
        

        MaterialChenge(racketMaterialNumber, insModel);
    }
    /// <summary>
    /// Same as the first overload, but it also hands back the new instance.
    /// </summary>
    public void RacketModelSet(int modelNumber, int racketMaterialNumber, GameObject modelParent,out GameObject returnChild)
    {
        GameObject model = null;
        ModelCheck(out model, modelParent);

        GameObject insModel;
        ModelSet(model, out insModel, modelNumber, modelParent);

        returnChild = insModel;
        MaterialChenge(racketMaterialNumber, insModel);
    }

    /// <summary>
    /// When materialOnly is true, no model is replaced and the existing last child is recolored, so
    /// modelParent must already have a child.
    /// </summary>
    public void RacketModelSet(int modelNumber, int racketMaterialNumber, GameObject modelParent, bool isLock,bool materialOnly = false)
    {
        GameObject model = null;
        ModelCheck(out model, modelParent);
        if (!materialOnly)
        {

            // The same variable is passed as both old and new model, so after this call model
            // refers to the fresh instance.
            ModelSet(model, out model, modelNumber, modelParent);
            
            Vector3 pos = model.transform.position;
            if (RacketData.PenRacketCheck(modelNumber))
            {
                // ModelSet has already zeroed the local position, so pen models end up 0.1 above
                // the parent in world y.
                pos.y += 0.1f;
                model.transform.position = pos;
            }
        }
        MaterialChenge(racketMaterialNumber, model, isLock);
    }
    private void ModelCheck(out GameObject lastChild,GameObject modelParent)
    {
        GameObject model = null;
        // Iterates only direct children in order, so the last child wins. If the parent has no
        // children, the result is null.
        foreach (Transform child in modelParent.transform)
        {
            model = child.gameObject;
        }
        lastChild = model;
    }
    private void ModelSet(GameObject oldModel,out GameObject insModel, int modelNumber, GameObject modelParent)
    {
        // Unity carries out Destroy at the end of the frame, so the old child still sits under the
        // parent for the rest of this frame.
        Destroy(oldModel);
        insModel = Instantiate(RacketModels[modelNumber]);
        // SetParent keeps the world transform, so scale, rotation and position are reset next to
        // sit the model at the parent's origin.
        insModel.transform.SetParent(modelParent.transform);
        insModel.transform.localScale = new Vector3(1, 1, 1);
        Vector3 rot = Vector3.zero;
        if (RacketData.PenRacketCheck(modelNumber))
        {
            rot.z = 180;
        }
        insModel.transform.localRotation = Quaternion.Euler(rot);
        insModel.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// ラケットモデルのマテリアルをセットする
    /// </summary>
    /// <param name="racketMaterialNumber">ラケットのマテリアル</param>
    /// <param name="model">ラケット本体</param>
    public void MaterialChenge(int racketMaterialNumber, GameObject model, bool isLock = false)
    {
        // Only direct children are recolored. A child without a Renderer is logged by name and
        // skipped.
        foreach (Transform modelChild in model.transform)
        {
            Renderer modelRenderer = modelChild.GetComponent<Renderer>();
            if (modelRenderer == null)
            {
                Debug.Log(modelChild.name);
                continue;
            }
            // Reading renderer.material afterwards gives this renderer its own material instance,
            // so the color change does not touch the shared asset.
            modelRenderer.material = racketMaterials[racketMaterialNumber];
            if (isLock)
            {
                modelRenderer.material.color = Color.black;
            }
            else
            {
                // White is set explicitly so that a model once shown locked (black) gets its
                // normal tint back.
                modelRenderer.material.color = Color.white;
            }
        }
    }

    /// <summary>
    /// ラケットの画像をセットする
    /// </summary>
    /// <param name="imageNumber">画像の番号</param>
    /// <param name="racketImage">画像セットしたい画像</param>
    public void RacketImageSet(int imageNumber, Image racketImage)
    {
        // The image number indexes the inspector-assigned sprite array directly.
        racketImage.sprite = RacketImages[imageNumber];
    }

   
}
