/*
 * Sets a magma block's glow offset and particle emission from its scale, and saves or loads its
 * placement as four floats. LoadData reads the order SaveData writes, then reapplies the
 * scale-dependent settings.
 */
using UnityEngine;
using System.IO;

public class Magma : MonoBehaviour
{
    public Transform lightGlowTr;
    public Vector3 basePos;
    public ParticleSystem ps;
    private void OnEnable()
    {
        UpdateScale();
    }
    /// <summary>
    /// basePos x and y are divided by the scale: basePos.x 1 at scale.x 2 gives 0.5. Emission is
    /// three times the smaller of x and y scale, clamped to 3..15, so scale (2, 4) gives 6 and (6,
    /// 8) gives 15.
    /// </summary>
    private void UpdateScale()
    {
        Vector3 scale = transform.localScale;
        Vector3 glowPos = new Vector3();
        glowPos.x = basePos.x * (1 / scale.x);
        glowPos.y = basePos.y * (1 / scale.y);
        glowPos.z = basePos.z;
        lightGlowTr.localPosition = glowPos;
        float physicMultiple = Mathf.Min(scale.x, scale.y) * 3;
        ps.emissionRate = Mathf.Clamp(physicMultiple, 3, 15);
    }
    public void SaveData(ref FileStream fs, ref BinaryWriter bw)
    {
        //////////////정적 블럭 Pos저장
        Vector3 pos = transform.localPosition;
        bw.Write(pos.x);
        bw.Write(pos.z);

        //////////////정적 블럭 Scale저장
        Vector3 scale = transform.localScale;
        bw.Write(scale.x);
        bw.Write(scale.y);
    }
    public void LoadData(ref Stream fs, ref BinaryReader br)
    {
        ///////정적 블럭 Pos불러오기
        float posX = br.ReadSingle();
        float posZ = br.ReadSingle();
        // Only x and z are restored; y keeps its current value, and z scale is set to 1.
        Vector3 newPos = transform.localPosition;
        newPos.x = posX;
        newPos.z = posZ;
        transform.localPosition = newPos;
        
        ///////정적 블럭 Scale불러오기
        float scaleX = br.ReadSingle();
        float scaleY = br.ReadSingle();
        Vector3 newScale = new Vector3(scaleX, scaleY,1);
        transform.localScale = newScale;

        // Without this the new scale would not reach the glow and emission until the next
        // OnEnable.
        UpdateScale();
    }
}
