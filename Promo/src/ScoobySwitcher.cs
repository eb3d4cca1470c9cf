/*
 * Pairs two character rigs: the one this component sits on and a second instantiated from
 * scoobyCharacterPrefab. One rig leads while the other rides on its pelvis bone playing "Hug";
 * currentChar records which one leads. SwitchCharatcer swaps the roles and tells the parent
 * controller which transform now leads. Each LateUpdate copies the main rig's shader and selected
 * material properties onto the second rig, so both look alike.
 */
using UnityEngine;

public class ScoobySwitcher : MonoBehaviour {

    public GameObject mainCharacterPrefab;
    public GameObject scoobyCharacterPrefab;

    public GameObject mainCharacter;
    public GameObject scoobyCharacter;

    public GameObject secondCharController;

    public Transform mainPelvis;
    public Transform scoobyPelvis;

    public Shader deadShader;
    public Shader previewShader;
    public Shader blackShader;

    public Shader gostShader;

    Animation mainanim;
    Animation scoobyanim;

    Renderer mainRenderer;
    Renderer scoobyRenderer;

    Texture scobyTexture;

    public int currentChar = 0; // 0 - Main , 1 - Scooby

    void Awake()
    {
        mainCharacter = gameObject;
        scoobyCharacter = (GameObject)Instantiate(scoobyCharacterPrefab, Vector3.zero, Quaternion.identity);

        mainRenderer = mainCharacter.GetComponentInChildren<Renderer>();
        scoobyRenderer = scoobyCharacter.GetComponentInChildren<Renderer>();

        scobyTexture = scoobyRenderer.material.mainTexture;

        // Parented without keeping world position so it starts aligned with this object; Start
        // moves it again.
        scoobyCharacter.transform.SetParent(mainCharacter.transform , false);
    }

    // Use this for initialization
    void Start()
    {
        // The parent object receives SetCharacter messages whenever the leader changes.
        secondCharController = transform.parent.gameObject;

        scoobyCharacter.transform.SetParent(mainCharacter.transform.parent, false);

        // The first child of each rig is taken as its pelvis bone, the attachment point for the
        // carried rig.
        mainPelvis = transform.GetChild(0);
        scoobyPelvis = scoobyCharacter.transform.GetChild(0);

        mainanim = mainCharacter.GetComponent<Animation>();
        scoobyanim = scoobyCharacter.GetComponent<Animation>();

        SetScobyPos();
    }

    void LateUpdate()
    {
        // Runs after Update, so any shader swap the main rig received this frame is mirrored; the
        // "_Noice" texture is copied only when the shader changes.
        if (scoobyRenderer.material.shader != mainRenderer.material.shader)
        {
            scoobyRenderer.material.shader = mainRenderer.material.shader;
            scoobyRenderer.material.SetTexture("_Noice", mainRenderer.material.GetTexture("_Noice"));
        }

        // Per-shader properties are copied every frame, since the main material may animate them.
        if (scoobyRenderer.material.shader == deadShader || scoobyRenderer.material.shader == gostShader)
        {
            scoobyRenderer.material.SetFloat("_Pow" , mainRenderer.material.GetFloat("_Pow"));
            scoobyRenderer.material.SetFloat("_Lerp", mainRenderer.material.GetFloat("_Lerp"));
            scoobyRenderer.material.SetColor("_Color", mainRenderer.material.GetColor("_Color"));
            scoobyRenderer.material.SetFloat("_Mask", mainRenderer.material.GetFloat("_Mask"));
        }
        else if (scoobyRenderer.material.shader == previewShader)
        {
            scoobyRenderer.material.SetFloat("_MaskPow", mainRenderer.material.GetFloat("_MaskPow"));

        }
        else if (scoobyRenderer.material.shader == blackShader)
        {
            scoobyRenderer.material.SetFloat("_MaskPow", mainRenderer.material.GetFloat("_MaskPow"));
        }
    }

    /// <summary>
    /// Attaches the carried rig to the leader's pelvis, keeping its local pose, and plays "Hug" on
    /// it.
    /// </summary>
    public void Dead()
    {
        if (currentChar == 0)
        {
            scoobyCharacter.transform.SetParent(mainPelvis, false);
            scoobyanim.Play("Hug");
        }
        else
        {
            mainCharacter.transform.SetParent(scoobyPelvis, false);
            mainanim.Play("Hug");
        }
    }

    public void Jump()
    {
        if (currentChar == 0)
        {
            // This SetParent keeps world position, so the local position and rotation are zeroed
            // afterwards to sit at the origin of the pelvis's parent.
            scoobyCharacter.transform.SetParent(mainPelvis.transform.parent);
            scoobyCharacter.transform.localPosition = Vector3.zero;
            scoobyCharacter.transform.localEulerAngles = Vector3.zero;

            scoobyanim.Play("Jump2");

            // Both rigs' "Jump2" states are set back to normal speed.
            mainanim["Jump2"].speed = 1;
            scoobyanim["Jump2"].speed = 1;
        }
        else
        {
            mainanim.Play("Jump");

            mainanim["Jump"].speed = 1;
            scoobyanim["Jump"].speed = 1;
        }
    }

    public void SwitchCharatcer()
    {
        // Going from leader 0 to 1, the controller gets the second rig's transform. The main rig
        // is hung from the second rig's pelvis at a fixed offset and plays "Hug", and the second
        // rig's local pose is zeroed.
        if (currentChar == 0)
        {
            if (secondCharController != null)
            {
                secondCharController.SendMessage("SetCharacter", scoobyCharacter.transform);
            }

            mainCharacter.transform.SetParent(scoobyPelvis, false);
            mainCharacter.transform.localPosition = new Vector3(0.731f, -0.233f, -0.001f);
            mainCharacter.transform.localEulerAngles = new Vector3(287.7684f, 134.0536f, 316.4922f);

            scoobyCharacter.transform.localPosition = Vector3.zero;
            scoobyCharacter.transform.localEulerAngles = new Vector3(0 , 0, 0);
            
            mainanim.Play("Hug");

            currentChar = 1;
        }
        else
        {
            if (secondCharController != null)
            {
                secondCharController.SendMessage("SetCharacter", mainCharacter.transform);
            }
            
            ToMainChar();
        }
    }

    /// <summary>
    /// Reapplies the fixed carry offset and rotation to whichever rig is carried, and restarts its
    /// "Hug".
    /// </summary>
    public void MakeBestPos()
    {
        if (currentChar == 0)
        {
            scoobyCharacter.transform.localPosition = new Vector3(0.679f, -0.297f, 0.035f);
            scoobyCharacter.transform.localEulerAngles = new Vector3(287.7684f, 134.0536f, 316.4922f);
            scoobyanim.Play("Hug");
        }
        else
        {
            mainCharacter.transform.localPosition = new Vector3(0.731f, -0.233f, -0.001f);
            mainCharacter.transform.localEulerAngles = new Vector3(287.7684f, 134.0536f, 316.4922f);
            mainanim.Play("Hug");
        }
    }

    /// <summary>
    /// Reattaches the second rig to the main pelvis, zeroes the main rig's local pose and marks
    /// main as leader.
    /// </summary>
    void ToMainChar()
    {
        SetScobyPos();

        mainCharacter.transform.localPosition = Vector3.zero;
        mainCharacter.transform.localEulerAngles = new Vector3(0 , 0, 0);

        currentChar = 0;
    }

    /// <summary>
    /// Parented without keeping world position, so the fixed local offset and rotation are relative
    /// to the main pelvis; used at start and when main becomes leader again.
    /// </summary>
    void SetScobyPos()
    {
        scoobyCharacter.transform.SetParent(mainPelvis, false);
        scoobyCharacter.transform.localPosition = new Vector3(0.679f, -0.297f, 0.035f);
        scoobyCharacter.transform.localEulerAngles = new Vector3(287.7684f, 134.0536f, 316.4922f);
        scoobyanim.Play("Hug");
    }
}
