// Stand-in for the Curvy spline library: a small working replacement. Straight segments between
// control points, each an equal share of TF 0..1.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy;

public enum CurvyClamping { Clamp, Loop, PingPong }

public class AlignToSpline
{
    // Relative: TF; Absolute: world units.
    public enum AlignMode { Relative, Absolute }
}

// A control point, at its transform's position, and the segment that starts there.
public class CurvySplineSegment : MonoBehaviour { }

public abstract class CurvySplineBase : MonoBehaviour
{
    protected readonly List<CurvySplineSegment> ControlPoints = new List<CurvySplineSegment>();

    public bool IsInitialized => ControlPoints.Count >= 2;

    int SegmentCount => ControlPoints.Count - 1;

    public CurvySplineSegment TFToSegment(float tf, out float localF) => ControlPoints[Locate(tf, out localF)];

    public float SegmentToTF(CurvySplineSegment segment, float localF) => (ControlPoints.IndexOf(segment) + localF) / SegmentCount;

    public Vector3 Interpolate(float tf)
    {
        int index = Locate(tf, out float localF);
        return Point(index) + (Point(index + 1) - Point(index)) * localF;
    }

    public Vector3 GetTangentFast(float tf)
    {
        int index = Locate(tf, out _);
        return (Point(index + 1) - Point(index)).normalized;
    }

    public Quaternion GetOrientationFast(float tf) => Quaternion.LookRotation(GetTangentFast(tf), Vector3.up);

    public float DistanceToTF(float distance)
    {
        int index = 0;
        for (; index < SegmentCount - 1 && distance > SegmentLength(index); index++)
            distance -= SegmentLength(index);
        float length = SegmentLength(index);
        return Math.Clamp((index + (length > 0 ? distance / length : 0)) / SegmentCount, 0, 1);
    }

    float TFToDistance(float tf)
    {
        int index = Locate(tf, out float localF);
        float distance = SegmentLength(index) * localF;
        for (int before = 0; before < index; before++)
            distance += SegmentLength(before);
        return distance;
    }

    // Moves tfStep in TF along dir.
    public Vector3 Move(ref float tf, ref int dir, float tfStep, CurvyClamping clamping)
    {
        tf = Apply(tf + tfStep * dir, 1, ref dir, clamping);
        return Interpolate(tf);
    }

    public Vector3 MoveFast(ref float tf, ref int dir, float tfStep, CurvyClamping clamping) => Move(ref tf, ref dir, tfStep, clamping);

    // Moves worldDistance in world units along dir.
    public Vector3 MoveBy(ref float tf, ref int dir, float worldDistance, CurvyClamping clamping)
    {
        tf = DistanceToTF(Apply(TFToDistance(tf) + worldDistance * dir, TFToDistance(1), ref dir, clamping));
        return Interpolate(tf);
    }

    // Brings value back into 0..end: Clamp holds at an end, Loop wraps round, PingPong turns back and flips dir.
    static float Apply(float value, float end, ref int dir, CurvyClamping clamping)
    {
        if (clamping == CurvyClamping.Loop)
            return value - (float)Math.Floor(value / end) * end;
        if (clamping == CurvyClamping.PingPong && (value < 0 || value > end))
        {
            dir = -dir;
            value = value < 0 ? -value : 2 * end - value;
        }
        return Math.Clamp(value, 0, end);
    }

    // The segment that holds tf, and how far along it tf lies (0..1).
    int Locate(float tf, out float localF)
    {
        float f = Math.Clamp(tf, 0, 1) * SegmentCount;
        int index = Math.Min((int)f, SegmentCount - 1);
        localF = f - index;
        return index;
    }

    Vector3 Point(int index) => ControlPoints[index].transform.position;

    float SegmentLength(int index) => Vector3.Distance(Point(index), Point(index + 1));
}

public class CurvySpline : CurvySplineBase
{
    // Appends a control point; also while a task moves along the spline.
    public void Add(Vector3 position)
    {
        var point = new GameObject("control point").AddComponent<CurvySplineSegment>();
        point.transform.position = position;
        ControlPoints.Add(point);
    }
}
