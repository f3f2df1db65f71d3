/*
 * Builds the player's motorcycle for a run. InitMoto reads the saved model index (Props1, default
 * 0) and destroys any cached instance of that model. It then instantiates a fresh copy from its
 * resource, registers it in GlobalCacheSys, attaches a new MotorAI and, unless Config.isSaveMe is
 * set, resets it. SetMotoShow then switches child parts on or off from the other saved choices.
 * Other components reach the MotorAI through GetMotorAI, which returns the most recently built
 * one.
 */
using UnityEngine;

public class MotorGen : MonoBehaviour {
    private MotorAI motorAI;
    private GameObject moto2ObjPre;
    /// <summary>
    /// Saved model index from InitMoto, also passed to MotorAI's reset methods.
    /// </summary>
    private int selectMoto;
    //选择的摩托车标记

    public void GenerateMoto(ResourceName motoType) {
        InitMoto();
    }

    /// <summary>
    /// InitMoto skips Reset when Config.isSaveMe is set, so this path applies SetSaveMeReset with
    /// the same model index instead.
    /// </summary>
    public void GenerateMotorBySaveMe(ResourceName motoType) {
        InitMoto();
        motorAI.SetSaveMeReset(selectMoto);
    }

    public MotorAI GetMotorAI() {
        return motorAI;
    }

    private void InitMoto() {
        // The Moto1 values are defaults, so a saved index outside 0–3 matches no case and still
        // builds Moto1.
        ResourceName name = ResourceName.Moto1;
        string resourcePath = Config.ResourcePath.moto1;
        OrignalObjectName orignalName = OrignalObjectName.Moto1;
        selectMoto = PlayerGameStatusSys.GetInt(GameDataKey.Props1.ToString(), 0);
        switch (selectMoto) {
            case 0:
                name = ResourceName.Moto1;
                resourcePath = Config.ResourcePath.moto1;
                orignalName = OrignalObjectName.Moto1;
                break;
            case 1:
                name = ResourceName.Moto2;
                resourcePath = Config.ResourcePath.moto2;
                orignalName = OrignalObjectName.Moto2;
                break;
            case 2:
                name = ResourceName.Moto3;
                resourcePath = Config.ResourcePath.moto3;
                orignalName = OrignalObjectName.Moto3;
                break;
            case 3:
                name = ResourceName.Moto4;
                resourcePath = Config.ResourcePath.moto4;
                orignalName = OrignalObjectName.Moto4;
                break;
        }
        GameObject moto2Obj;
        //1. Prepare the Object with the game to choose
        moto2Obj = GlobalCacheSys.GetGameObject(name);
        // Only one instance per model is kept, so a cached copy from an earlier build is destroyed
        // before the new one is made.
        if (moto2Obj != null) {
            GlobalCacheSys.DestroyGameObject(moto2Obj.GetInstanceID());
        }

        moto2Obj = Resource.GetGameObject(resourcePath, orignalName);
        GameObject copyMoto = Instantiate(moto2Obj) as GameObject;
        GlobalCacheSys.AddCacheGameObject(copyMoto, name, GlobalCacheType.Other);
        GlobalCacheSys.SetGameObjectIsUsed(copyMoto.GetInstanceID(), false);
        // PropsControl spins its object every frame, so it is switched off on the copy that will
        // be ridden.
        copyMoto.GetComponent<PropsControl>().enabled = false;
        motorAI = copyMoto.AddComponent<MotorAI>();
        if (!Config.isSaveMe) {
            motorAI.Reset(selectMoto);
        }

        ComponentFactory.staticObstacleGen.CancelGenerateGuang();
        SetMotoShow(copyMoto);
    }

    /// <summary>
    /// Fills slots 1–3 from saved Props2 (default 2), Props3 (default 0) and Props4 (default 2),
    /// then activates direct children by name. Children with other names are left untouched. With
    /// the defaults, neither toukui child is active and man and man_face show. The two paiqiguan01
    /// parts show, while the four-part paiqiguan02 and paiqiguan03 sets are hidden.
    /// </summary>
    private void SetMotoShow(GameObject moto) {
        int[] props = new int[4];
        props[1] = PlayerGameStatusSys.GetInt(GameDataKey.Props2.ToString(), 2);
        props[2] = PlayerGameStatusSys.GetInt(GameDataKey.Props3.ToString(), 0);
        props[3] = PlayerGameStatusSys.GetInt(GameDataKey.Props4.ToString(), 2);
        foreach (Transform child in moto.transform) {
            switch (child.name) {
                case "toukui01":
                    child.gameObject.SetActive(props[1] == 0);
                    break;
                case "toukui02":
                    child.gameObject.SetActive(props[1] == 1);
                    break;
                case "man":
                    child.gameObject.SetActive(props[2] == 0);
                    break;
                case "man_face":
                    child.gameObject.SetActive(props[2] == 0);
                    break;
                case "ans":
                    child.gameObject.SetActive(props[2] == 1);
                    break;
                case "woman":
                    child.gameObject.SetActive(props[2] == 2);
                    break;
                case "woman_face":
                    child.gameObject.SetActive(props[2] == 2);
                    break;
                case "woman_head":
                    child.gameObject.SetActive(props[2] == 2);
                    break;
                case "paiqiguan01":
                    child.gameObject.SetActive(props[3] == 2);
                    break;
                case "paiqiguan01 1":
                    child.gameObject.SetActive(props[3] == 2);
                    break;
                case "paiqiguan02":
                    child.gameObject.SetActive(props[3] == 0);
                    break;
                case "paiqiguan02 1":
                    child.gameObject.SetActive(props[3] == 0);
                    break;
                case "paiqiguan02 2":
                    child.gameObject.SetActive(props[3] == 0);
                    break;
                case "paiqiguan02 3":
                    child.gameObject.SetActive(props[3] == 0);
                    break;
                case "paiqiguan03":
                    child.gameObject.SetActive(props[3] == 1);
                    break;
                case "paiqiguan03 1":
                    child.gameObject.SetActive(props[3] == 1);
                    break;
                case "paiqiguan03 2":
                    child.gameObject.SetActive(props[3] == 1);
                    break;
                case "paiqiguan03 3":
                    child.gameObject.SetActive(props[3] == 1);
                    break;
                case "yaoxiang":
                    // Outside TimeLimit tasks yaoxiang is hidden; in a TimeLimit task it keeps
                    // whatever active state the prefab gave it.
                    if (Config.currentTaskType != TaskType.TimeLimit) {
                        child.gameObject.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Hides both toukui children whatever the saved choice is; like SetMotoShow, it only checks
    /// direct children.
    /// </summary>
    public void HideCasque(GameObject moto) {
        foreach (Transform child in moto.transform) {
            switch (child.name) {
                case "toukui01":
                    child.gameObject.SetActive(false);
                    break;
                case "toukui02":
                    child.gameObject.SetActive(false);
                    break;
            }
        }
    }
}
