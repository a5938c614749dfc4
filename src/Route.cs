/*
 * Plans a 2D path from a start to a finish around circular obstacles on the layers in a mask, and
 * returns the waypoints as positions. Route runs FindPath once when it is built and keeps the
 * result in Points. FindPath alternates two passes. In the first, each unexamined waypoint casts a
 * ray toward the finish, and a blocked ray spawns detour candidates on both sides of the circle it
 * hit. In the second, each candidate casts toward its own aim and either becomes a new waypoint or
 * is pushed further sideways. Every waypoint links back to the one it came from, so the first
 * waypoint with a clear line to the finish yields the whole path by walking those links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class Route
{
    /// <summary>
    /// Every overlap and raycast filter in FindPath is built from this mask, so it must be assigned
    /// before FindPath runs, as the constructor does.
    /// </summary>
    public LayerMask Colliders;
    public List<Vector2> Points = new List<Vector2>();
    public Route(Vector2 start, Vector2 finish, LayerMask mask)
    {
        Colliders = mask;

         // The result always holds at least two positions, and the start comes first.
         Points = FindPath(start, finish);

            
    }

    /// <summary>
    /// Returns the start, any detour waypoints, then the finish, which may have been relocated. If
    /// the search gives up, it returns only those two ends.
    /// </summary>
    public List<Vector2> FindPath(Vector2 start, Vector2 finish)
    {
        List<PointWithRef> pointList = new List<PointWithRef>();
        List<NodeCandidate> nodes = new List<NodeCandidate>();

        pointList.Add(new PointWithRef(start));


        // This array has room for one result, so only one collider is read when the finish
        // overlaps several.
        Collider2D[] bad = new Collider2D[1];
        var filter = new ContactFilter2D();
        filter.SetLayerMask(Colliders);
       
        if (Physics2D.OverlapCircle(finish, 0.1f,filter,bad) > 0)
        {
            // A goal inside an obstacle is moved just outside that obstacle's edge, at 1.05 times
            // the collider radius scaled by lossyScale.x. This needs a CircleCollider2D on the
            // overlapped object. The direction is random, so the same request can pick a different
            // goal each time.
            finish = (Vector2)bad[0].transform.position + UnityEngine.Random.insideUnitCircle.normalized * bad[0].GetComponent<CircleCollider2D>().radius * bad[0].transform.lossyScale.x * 1.05f;
            pointList.Clear();
        }

        pointList.Add(new PointWithRef(start));

        bool aimHit = false;
        // The budget is tested before it is decremented, so at most 51 waypoints are examined as
        // it runs from 50 down to -1. After that the waypoint loop breaks at once on every pass,
        // while candidate processing goes on.
        int overflow = 50;
        while (!aimHit)
        {
            // The count is fixed when the pass starts, and waypoints added later are examined on
            // the next pass.
            int numPointsInList = pointList.Count;
            for (int i = 0; i < numPointsInList; i++)
            {
                if (overflow < 0) break;
                var point = pointList[i];
                if (!point.Checked)
                {
                    overflow--;
                    point.Checked = true;
                    List<RaycastHit2D> hits = new List<RaycastHit2D>();
                    var contactFilter2D = new ContactFilter2D();
                    contactFilter2D.SetLayerMask(Colliders);
                    // The ray length equals the distance to the finish, so obstacles lying beyond
                    // the finish do not block it.
                    if (Physics2D.Raycast(point.currentPoint, finish - point.currentPoint, contactFilter2D, hits, (finish - point.currentPoint).magnitude) > 0)
                    {
                        // Finds the smallest hit distance, then takes the first hit within 0.01 of
                        // it. The filtered list cannot be empty, because that minimum comes from
                        // one of the hits.
                        float nearestHitDist = hits.Select(ht => Vector2.Distance(point.currentPoint, ht.point)).Min();
                        var nearestHit = hits.Where(ht => Mathf.Abs(Vector2.Distance(ht.point, point.currentPoint) - nearestHitDist) < 0.01f).ToList()[0];

                        // Only circle colliders produce detours. A waypoint blocked by any other
                        // shape gets no candidates and leads nowhere.
                        if(nearestHit.collider.GetComponent<CircleCollider2D>() != null)
                        {
                            float radius = nearestHit.collider.GetComponent<CircleCollider2D>().radius;
                            Vector2 normal = Vector2.Perpendicular(nearestHit.point - point.currentPoint).normalized;
                            for (int j = 0; j < 2; j++)
                            {
                                // Mathf.Pow(-1, j) gives +1 and then -1, which puts the two aims
                                // on opposite sides of the ray at radius + 3.5 from the hit point.
                                // For example, a ray from (0,0) hitting at (2,0) has the normal
                                // (0,1), so radius 0.5 gives aims at (2,4) and (2,-4). The radius
                                // is the component's value and is not scaled.
                                Vector2 aim = nearestHit.point + normal * Mathf.Pow(-1, j) * (radius + 3.5f);
                                nodes.Add(new NodeCandidate(point, aim, Mathf.Pow(-1, j)));
                            }
                        }
                        
                    }
                    else { 
                        // With a clear line, the finish is linked to this waypoint, and the chain
                        // back to the start is returned.
                        var p = new PointWithRef(finish, point);
                        return p.GetPathToPoint();
                    }

                }
            }

            // Candidates added during this pass are counted on the next pass, not this one.
            int numNodes = nodes.Count;
            int freeNodes = 0;
            for(int i=0;i< numNodes;i++)
            {
                // NumChecked counts how many times a detour has been pushed outward. A candidate
                // that has been pushed four times is never cast, which bounds each chain of
                // detours.
                if (nodes[i].NumChecked < 4 && !nodes[i].Checked)
                {
                    freeNodes++;
                    var node = nodes[i];
                    node.Checked = true;
                    var hits = new List<RaycastHit2D>();
                    var contactFilter2D = new ContactFilter2D();
                    contactFilter2D.SetLayerMask(Colliders);

                    if (freeNodes == 0)
                    {

                        Vector2 tOff = Vector2.Perpendicular(node.possibleAim - node.point.currentPoint).normalized;

                        if (Physics2D.Raycast(node.point.currentPoint + tOff * 3f,node.possibleAim - node.point.currentPoint, contactFilter2D, hits, 
                           (node.possibleAim - node.point.currentPoint).magnitude)
                           > 0)
                        {
                            float nearestHitDist = hits.Select(ht => Vector2.Distance(node.point.currentPoint, ht.point)).Min();
                            var nearestHit = hits.Where(ht => Mathf.Abs(Vector2.Distance(ht.point, node.point.currentPoint) - nearestHitDist) < 0.01f).ToList()[0];

                            if (nearestHit.collider.GetComponent<CircleCollider2D>() != null)
                            {
                                float radius = nearestHit.collider.GetComponent<CircleCollider2D>().radius;
                                Vector2 normal = Vector2.Perpendicular(nearestHit.point - node.point.currentPoint).normalized;
                                Vector2 aim = nearestHit.point + normal * node.Sign * (radius + 1.5f);
                                nodes.Add(new NodeCandidate(node.point, aim, node.Sign, node.NumChecked + 1));
                            }

                        }
                        else
                        {
                            var pp = new PointWithRef(node.possibleAim, node.point);
                            pointList.Add(pp);
                        }

                        if (Physics2D.Raycast(node.point.currentPoint - tOff * 3f, node.possibleAim - node.point.currentPoint, contactFilter2D, hits,
                               (node.possibleAim - node.point.currentPoint).magnitude)
                               > 0)
                        {
                            float nearestHitDist = hits.Select(ht => Vector2.Distance(node.point.currentPoint, ht.point)).Min();
                            var nearestHit = hits.Where(ht => Mathf.Abs(Vector2.Distance(ht.point, node.point.currentPoint) - nearestHitDist) < 0.01f).ToList()[0];

                            if (nearestHit.collider.GetComponent<CircleCollider2D>() != null)
                            {
                                float radius = nearestHit.collider.GetComponent<CircleCollider2D>().radius;
                                Vector2 normal = Vector2.Perpendicular(nearestHit.point - node.point.currentPoint).normalized;
                                Vector2 aim = nearestHit.point + normal * node.Sign * (radius + 1.5f);
                                nodes.Add(new NodeCandidate(node.point, aim, node.Sign, node.NumChecked + 1));
                            }

                        }
                        else
                        {
                            var pp = new PointWithRef(node.possibleAim, node.point);
                            pointList.Add(pp);
                        }
                    }
                    else
                    {

                        // The ray starts at the candidate's origin waypoint, not at its aim, so
                        // the leg tested is exactly the segment the path would use.
                        if (Physics2D.Raycast(node.point.currentPoint, node.possibleAim - node.point.currentPoint, contactFilter2D, hits, (node.possibleAim - node.point.currentPoint).magnitude)
                       > 0)
                        {
                            float nearestHitDist = hits.Select(ht => Vector2.Distance(node.point.currentPoint, ht.point)).Min();
                            var nearestHit = hits.Where(ht => Mathf.Abs(Vector2.Distance(ht.point, node.point.currentPoint) - nearestHitDist) < 0.01f).ToList()[0];

                            if (nearestHit.collider.GetComponent<CircleCollider2D>() != null)
                            {
                                float radius = nearestHit.collider.GetComponent<CircleCollider2D>().radius;
                                Vector2 normal = Vector2.Perpendicular(nearestHit.point - node.point.currentPoint).normalized;
                                // When the leg is blocked, a new candidate replaces this one. It
                                // keeps the same origin and the same side, and sits at radius +
                                // 1.5 from the new hit point.
                                Vector2 aim = nearestHit.point + normal * node.Sign * (radius + 1.5f);
                                nodes.Add(new NodeCandidate(node.point, aim, node.Sign, node.NumChecked + 1));
                            }

                        }
                        else
                        {
                            // When the leg is clear, the aim becomes a waypoint linked to the
                            // origin, and the next waypoint pass casts it toward the finish.
                            var pp = new PointWithRef(node.possibleAim, node.point);
                            pointList.Add(pp);
                        }
                    }

                    
                }
            }

            // The search stops when a whole pass finds no candidate left to examine.
            if (freeNodes == 0) break;

        }

        // Reached when no chain gets a clear line to the finish, so the route falls back to a
        // straight segment.
        return new List<Vector2>() { start, finish };

    }

    /// <summary>
    /// A waypoint in a singly linked chain that leads back to the start through Prev.
    /// </summary>
    private class PointWithRef
    {
        public Vector2 currentPoint;
        public PointWithRef Prev;
        /// <summary>
        /// Set when the waypoint pass examines this waypoint, so each waypoint casts toward the
        /// finish only once.
        /// </summary>
        public bool Checked;

        public PointWithRef(Vector2 point, PointWithRef prev = null)
        {
            currentPoint = point;
            Prev = prev;
        }

        /// <summary>
        /// Collects positions from this waypoint back to the root, then reverses them so the start
        /// comes first and this waypoint comes last.
        /// </summary>
        public List<Vector2> GetPathToPoint()
        {
            PointWithRef node = this;
            List<Vector2> points = new List<Vector2>();

            while(node != null)
            {
                points.Add(node.currentPoint);
                node = node.Prev;
            }

            points.Reverse();
            return points;
        }

    }

    /// <summary>
    /// A proposed detour aim that starts from an existing waypoint.
    /// </summary>
    private class NodeCandidate
    {
        public PointWithRef point;
        public Vector2 possibleAim;
        public bool Checked;
        /// <summary>
        /// The number of times this detour has been pushed outward, starting at 0 for the first two
        /// aims placed around a circle.
        /// </summary>
        public int NumChecked;
        /// <summary>
        /// Which side of the blocking circle the detour takes, +1 or -1, and every later push keeps
        /// that side.
        /// </summary>
        public float Sign;

        public NodeCandidate(PointWithRef pt, Vector2 aim, float sign = 1f, int n = 0)
        {
            point = pt;
            possibleAim = aim;
            NumChecked = n;
            Sign = sign;
        }
    }


}
