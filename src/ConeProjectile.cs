/*
 * Attaches a cone-shaped attack to its attacker and applies it. On start it takes the attacker's
 * rotation and parent, and it is charged at once when there is no charge time. Each frame while
 * charged it rebuilds a fan mesh covering the cone. When the game is not paused, it also damages
 * and pushes each Requestable entity within Range whose direction lies within ScatterAngle of the
 * cone's up axis. Before charging, the tip point is kept snapped to full Range.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConeProjectile : Projectile
{
    Vector3 targetPoint;
    Vector3 currPoint;
    Mesh mesh;

    public override void Start()
    {
        if (Attacker != null)
        {
            transform.rotation = Attacker.transform.rotation;
            transform.SetParent(Attacker.transform);
        }
        // With no charge time the damage is fixed now and the weapon's reload starts right away,
        // so Update applies damage from the first frame.
        LengthCharge = ChargeTime;
        if (ChargeTime <= 0)
        {
            _Damage = Damage;
            Charged = true;
            Weap.StartReload();
        }
        currPoint = transform.position + transform.up * Range;
        targetPoint = transform.position + transform.up * Range;
    }

    protected override void Update()
    {
        base.Update();
        if (Charged)
        {
            targetPoint = transform.position + transform.up * Range;
            Vector3 ch;
            ch = Vector3.zero;
            // ch starts at zero each frame, so the smoothed tip eases toward the true tip with a
            // 0.1 second smoothing time.
            currPoint = Vector3.SmoothDamp(currPoint, targetPoint, ref ch, 0.1f);
            GenerateMesh();
            if (!Core.Main.Paused)
            {
                var cols = Physics2D.OverlapCircleAll(transform.position, Range);
                foreach (var item in cols)
                {
                    // Vector3.Angle is unsigned, so ScatterAngle is a half-width: with 30, targets
                    // up to 30 degrees on either side of up are hit.
                    if(Vector3.Angle(item.transform.position - transform.position, transform.up) < ScatterAngle)
                    {
                        var entity = item.GetComponent<Entity>();
                        // Only Requestable entities take damage and force; damage is _Damage times
                        // deltaTime times 5, which is five times _Damage per second of contact.
                        if (entity is Requestable)
                        {
                            (entity as Requestable).Request(new DamageRequest(_Damage * Time.deltaTime * 5f, Attacker));
                            // The push points from the cone's origin toward its smoothed tip, with
                            // strength 200 scaled by the frame time.
                            item.GetComponent<Entity>().AddForce((currPoint - transform.position).normalized * 200f, Time.deltaTime);
                        }
                    }
                }
            }
        }
        else
        {
            targetPoint = transform.position + transform.up * Range;
            currPoint = transform.position + transform.up * Range;
        }
    }

    /// <summary>
    /// Builds 10 slices. Each step is ScatterAngle*2/10 degrees, and slice i runs from step (i-5)
    /// to step (i-4), so the rim spans from -ScatterAngle to +ScatterAngle around local up. With
    /// ScatterAngle 30 the steps are 6 degrees. Sin gives x and cos gives y, so angle 0 points
    /// along up.
    /// </summary>
    public void GenerateMesh()
    {
        List<Vector3> verticies;
        List<Vector2> uvs = new List<Vector2>();
        List<int> triangles = new List<int>();
        verticies = new List<Vector3>();
        {
            var count = 10;
            for (int i = 0; i < count; i++)
            {
                verticies.Add(new Vector3(0, 0, 0));
                Vector3 pos = new Vector3(Range * Mathf.Sin(Mathf.Deg2Rad * ScatterAngle / count * 2 * (i - count / 2 + 1)), Range * Mathf.Cos(Mathf.Deg2Rad * ScatterAngle / count * 2 * (i - count / 2 + 1)), 0);
                Vector3 pos2 = new Vector3(Range * Mathf.Sin(Mathf.Deg2Rad * ScatterAngle / count * 2 * (i - count / 2)), Range * Mathf.Cos(Mathf.Deg2Rad * ScatterAngle / count * 2 * (i - count / 2)), 0);
                verticies.Add(pos);
                verticies.Add(pos2);
                uvs.Add(new Vector2(0, 0));
                uvs.Add(new Vector2(Mathf.Sin(Mathf.Deg2Rad * ScatterAngle / count * 2 * (i - count / 2 + 1)), Mathf.Cos(Mathf.Deg2Rad * ScatterAngle / count * 2 * (i - count / 2 + 1))));
                uvs.Add(new Vector2(Mathf.Sin(Mathf.Deg2Rad * ScatterAngle / count * 2 * (i - count / 2)), Mathf.Cos(Mathf.Deg2Rad * ScatterAngle / count * 2 * (i - count / 2))));
                // Every triangle uses vertex 0 as its apex, and each one is wound from the
                // lower-angle rim point to the higher.
                triangles.Add(0);
                triangles.Add(3 * i + 2);
                triangles.Add(3 * i + 1);
            }
        }
        // One mesh is made and then refilled each frame.
        if (mesh == null) mesh = new Mesh();
        GetComponent<MeshFilter>().sharedMesh = mesh;
        mesh.Clear();
        mesh.vertices = verticies.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.uv = uvs.ToArray();
        mesh.RecalculateNormals();
        // Accessing material gives this renderer its own material instance; its texture scrolls
        // down by 1 unit per second.
        GetComponent<Renderer>().material.mainTextureOffset -= Vector2.up * 1f * Time.deltaTime;
    }
}
