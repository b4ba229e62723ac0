using UnityEngine;

public class scr_Target_Marker : MonoBehaviour
{
    public ETarget e_Target;
    /// <summary>
    /// Index of the point where a delivered item should fly to.
    /// </summary>
    public int i_Metka; // использую для указания точки, куда лететь присланному баклажану
}
