using UnityEngine;

//====================================== MUST SET THIS AS EXECUTE IN EDITOR IN ORDER TO SHOW! ==================================================

[ExecuteInEditMode]
public class Editor_SkillNameDrawer : MonoBehaviour {
}
