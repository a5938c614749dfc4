/*
 * Breaks a sprite into triangular pieces that fly apart. Initialize gets a set of wedge-shaped
 * slices from GetShapes and spawns one PiecePrefab per slice. Each piece uses Target's material
 * and this object's scale. It then starts a coroutine that destroys this object after a delay.
 * GetShapes cuts a square of half-size 0.5 along its four diagonals plus 1 to 6 random angles.
 * Each slice is the centre plus the two points where neighbouring cut rays meet the square's edge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSSpriteExplosion : MonoBehaviour
{
    public CSSprite Target;
    public GameObject PiecePrefab;
    public void Initialize()
    {
        if(Target!=null)
        {
            List<List<Vector2>> shapes = GetShapes(Target);
            string debug = "There are "+shapes.Count.ToString()+" shapes. \n The shapes are:\n";
            foreach(List<Vector2> shape in shapes)
            {
                GameObject p = Instantiate(PiecePrefab, transform.position, transform.rotation);
                p.transform.localScale = transform.localScale;
                p.GetComponent<CSSpriteExplosionPiece>().Initialize(shape,1);

                p.GetComponent<Renderer>().material=Target.GetComponent<Renderer>().material;
                foreach (Vector2 v in shape)
                {
                    debug += v.ToString() + ", ";
                }
                debug += "\n";

            }
        }
        StartCoroutine("Evolute");
    }
    
    public List<List<Vector2>> GetShapes(CSSprite cs)
    {
        List<List<Vector2>> result = new List<List<Vector2>>();
        // The integer overload of Random.Range excludes the maximum, so there are 1 to 6 extra
        // cuts.
        int extraCuts = Random.Range(1,7);
        List<Vector2> basePoint = new List<Vector2>();
        basePoint.Add(Vector2.zero);//Base Point

        List<float> angles = new List<float>();
        // The four diagonal angles reach the square's corners, so every corner is a slice point.
        // This keeps both outer points of any slice on the same edge, and the triangles then cover
        // the square exactly.
        angles.Add(Mathf.PI * 3 / 4);angles.Add(Mathf.PI/4);angles.Add(Mathf.PI*5/4);angles.Add(Mathf.PI*7/4);//main angles

        for(int i = 0; i < extraCuts; i++)
        {
            // Cut i lands in quadrant i%4, offset by up to 2π/5 from its start, so with extraCuts
            // above 4 several cuts can share a quadrant.
            angles.Add(Random.Range(0, Mathf.PI*2/5)+(i%4)*Mathf.PI/2);
        }
        // Sorting orders the rays counterclockwise, so each pair of consecutive angles bounds one
        // slice.
        angles.Sort();
        string debug = "the angles are: \n";
        foreach (float f in angles)
        {
            debug += f.ToString() + "\n";
        }
        for (int i = 0;i<angles.Count-1; i++)
        {
            List<Vector2> piece = new List<Vector2>();

            piece.Add(new Vector2(0, 0));
            // Dividing the unit direction by the larger of |cos| and |sin| pushes it out to a
            // square of half-size 1, and /2 shrinks that to 0.5; for example, π/4 gives (0.707,
            // 0.707) / 0.707 / 2 = (0.5, 0.5).
            piece.Add((new Vector2(Mathf.Cos(angles[i]), Mathf.Sin(angles[i])))
                / Mathf.Max(Mathf.Abs(Mathf.Cos(angles[i])), Mathf.Abs(Mathf.Sin(angles[i])))/2);
            piece.Add((new Vector2(Mathf.Cos(angles[i+1]),Mathf.Sin(angles[i+1])))
                /Mathf.Max(Mathf.Abs(Mathf.Cos(angles[i+1])),Mathf.Abs(Mathf.Sin(angles[i+1]))) /2);
            result.Add(piece);
        }
        // The last slice wraps from the largest angle back to the smallest, which closes the full
        // turn.
        int last=angles.Count-1;
        List<Vector2> lastPiece = new List<Vector2>();
        lastPiece.Add(new Vector2(0, 0));
        lastPiece.Add((new Vector2(Mathf.Cos(angles[last]), Mathf.Sin(angles[last])))
            / Mathf.Max(Mathf.Abs(Mathf.Cos(angles[last])), Mathf.Abs(Mathf.Sin(angles[last]))) /2);
        lastPiece.Add((new Vector2(Mathf.Cos(angles[0]), Mathf.Sin(angles[0])))
            / Mathf.Max(Mathf.Abs(Mathf.Cos(angles[0])), Mathf.Abs(Mathf.Sin(angles[0]))) /2);
        result.Add(lastPiece);
        return result;
    }
    IEnumerator Evolute()
    {
        // About 50 waits of 0.05 s, roughly 2.5 seconds, before this object is destroyed.
        for (float i = 0; i < 1; i += 0.02f)
        {
            yield return new WaitForSeconds(0.05f);
        }
        Destroy(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
