/*
 * Flies a balloon in a straight line from where it stands to a target point over f_time_move
 * seconds, then hides it; Stop cancels the flight and hides it at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Baloon_Final : GameObj_Base {

    public Color c_Color;
    public Vector3 end_Pos;
    public float f_time_move = 2f;
    // Use this for initialization
    public override void Init()
    {
        base.Init();
    }

    public void StartMove(Vector3 _endPos) 
    {
        gameObject.SetActive(true);
        end_Pos = _endPos;
        StartCoroutine(IFollowToEndPoint());
    }

    IEnumerator IFollowToEndPoint()
    {
        Vector3 pos1 = transf.position;
        Vector3 pos2 = end_Pos;
        // t grows by deltaTime / f_time_move, so with 2 s at 60 fps the flight takes about 120
        // frames; the last step may fall short of 1, hence the snap to end_Pos afterwards.
        for (float t = 0; t < 1; )
        {
            transf.position = Vector3.Lerp(pos1, pos2, t);
            yield return null;
            t += Time.deltaTime / f_time_move;
        }
        transf.position = end_Pos;
        gameObject.SetActive(false);
    }

    public void Stop() 
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }
}
