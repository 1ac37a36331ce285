/*
 * Redraws a laser beam every 0.01 seconds from this object toward m_Beam_EndTarget_Object. Each
 * update raycasts along that direction and shifts both ends 5 units along negative z. It then
 * places the start and end effect objects facing each other and updates one or two line renderers,
 * with texture tiling matched to the beam's length and a scrolling offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGame_LaserBeam : MonoBehaviour
{
    public GameObject beamStart;
    public GameObject beamEnd;
    public GameObject beam;
    public GameObject beamLine;

    public LineRenderer line;
    public LineRenderer line2;

    [Header("Adjustable Variables")]
    public float beamEndOffset = 1f; //How far from the raycast hit point the end effect is positioned
    public float textureScrollSpeed = 8f; //How fast the texture scrolls along the beam
    public float textureLengthScale = 3; //Length of the beam texture
    public Transform m_Beam_EndTarget_Object;

    private void OnDestroy()
    {
        StopAllCoroutines();
        beamStart = null;
        beamEnd = null;
        beam = null;
        beamLine = null;
        line = null;
        line2 = null;
        m_Beam_EndTarget_Object = null;
    }

    private void Start()
    {
        StartCoroutine("Loop");
    }

    IEnumerator Loop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            Vector3 tdir = m_Beam_EndTarget_Object.position - transform.position;
            ShootBeamInDir(transform.position, tdir);
        }
    }
    void  ShootBeamInDir (Vector3 start , Vector3 dir){

        line.SetVertexCount(2);
        if(line2 != null)
        {
            line2.SetVertexCount(2);
        }
        
        // The z shift happens before the raycast, so the ray starts 5 units off the object's plane
        // while dir is unchanged.
        start = start + Vector3.forward * -5;
        line.SetPosition(0, start);
        if (line2 != null)
        {
            line2.SetPosition(0, start);
        }
        beamStart.transform.position = start;

        Vector3 end = Vector3.zero;
        RaycastHit hit;
        
        if (Physics.Raycast(start, dir, out hit))
        {
            // A hit stops the beam beamEndOffset units short of the hit point, back along the
            // direction; a miss ends it exactly at the target's position.
            end = hit.point - (dir.normalized * beamEndOffset);
        }
        else
        {
            end = transform.position + (dir);
        }

        end = end + Vector3.forward * -5;
        beamEnd.transform.position = end;
        line.SetPosition(1, end);
        if (line2 != null)
        {
            line2.SetPosition(1, end);
        }

        beamStart.transform.LookAt(beamEnd.transform.position);
        beamEnd.transform.LookAt(beamStart.transform.position);

        float distance = Vector3.Distance(start, end);
        // sharedMaterial changes the material for every renderer that uses it. Example: a 6-unit
        // beam with textureLengthScale 3 repeats the texture twice.
        line.sharedMaterial.mainTextureScale = new Vector2(distance / textureLengthScale, 1);
        // The offset moves by textureScrollSpeed per second of frame time, which scrolls the
        // texture along the beam.
        line.sharedMaterial.mainTextureOffset -= new Vector2(Time.deltaTime * textureScrollSpeed, 0);

        if (line2 != null)
        {
            line2.sharedMaterial.mainTextureScale = new Vector2(distance / textureLengthScale, 1);
            line2.sharedMaterial.mainTextureOffset -= new Vector2(Time.deltaTime * textureScrollSpeed, 0);
        }
    }
}
