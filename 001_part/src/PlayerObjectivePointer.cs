using UnityEngine;

//attach to objective pointer object (the thing that floats above the players head) this script will
//rotate the player marker arrow to point at the objective marker and stablize its rotation so it always
//just points.
[System.Serializable]
public class PlayerObjectivePointer : MonoBehaviour {

  [Header ("Pointer Reference")]
  public Transform pointer; //arrow above players head to point at objective marker on map GUI
  private Material mat; //reference to change alpha
  private int colorID; //for changing alpha
  private float alpha;

  //position offsets for ranged and melee modes, so it doesn't hide behind the UI elements in either case
  [Header ("Position Offsets")]
  public Vector3 meleePosition = new Vector3(0,0.16f,0);
  public Vector3 rangedPosition = new Vector3(0.5f,0.16f,0.5f);
  public float offsetSpeed = 2; //how fast to LERP into the new position

  public virtual void Start () {
    if(pointer != null && pointer.renderer != null && pointer.renderer.material != null){
      //instance its material so can have custom alpha colors per instance
      pointer.renderer.material = (Material)Instantiate(pointer.renderer.material);
      mat = pointer.renderer.material;
      colorID = Shader.PropertyToID("_Color");
      alpha = 0;
      mat.SetColor(colorID, new Color(1,1,1,alpha));
    }
  }

  //rotate arrow to point to objective marker
  public virtual void LateUpdate () {
	  if(pointer != null && typeof(ObjectivesUI) != null && ObjectivesUI.com != null && ObjectivesUI.com.showPlayerArrow != null && DialogUI.ended){
      //fade in following the objective target
      if(alpha < 0.5f)
        alpha += Time.deltaTime/2;
      else
        alpha = 0.5f;

      //look at target
      transform.LookAt(ObjectivesUI.com.showPlayerArrow);
      //lock rotation x and z
      Quaternion lockRot = transform.localRotation;
      lockRot.x = 0;
      transform.localRotation = lockRot;
      lockRot = transform.localRotation;
      lockRot.z = 0;
      transform.localRotation = lockRot;
    }else{ //disappear
      if(alpha > 0)
        alpha -= Time.deltaTime/2;
      else
        alpha = 0;
    }

    if(!MainUI.useMelee)
      transform.localPosition = Vector3.Lerp(transform.localPosition, rangedPosition, Time.deltaTime * offsetSpeed);
    else
      transform.localPosition = Vector3.Lerp(transform.localPosition, meleePosition, Time.deltaTime * offsetSpeed);

    if(mat != null)
      mat.SetColor(colorID, new Color(1,1,1,alpha));
  }

}
