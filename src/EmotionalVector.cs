/*
 * Holds a four-part emotional value (happiness, expectation, curiosity, admiration) with addition
 * and scaling, one part at a time, plus a zero vector. InfoPiece exposes its four feelings through
 * this type.
 */
using System;
using UnityEngine;

[Serializable]
public struct EmotionalVector
{
    public float Hapinness;
    public float Expectation;
    public float Curiousity;
    public float Admiration;

    public EmotionalVector(float H, float E, float C, float A)
    {
        Hapinness = H;
        Expectation = E;
        Curiousity = C;
        Admiration = A;
    }

    public static EmotionalVector operator +(EmotionalVector a, EmotionalVector b)
    {
        return new EmotionalVector(a.Hapinness + b.Hapinness, a.Expectation + b.Expectation, a.Curiousity + b.Curiousity,
            a.Admiration + b.Admiration);
    }

    /// <summary>
    /// Scales every part by the same factor, e.g. (1, 2, 0, -1) * 0.5 gives (0.5, 1, 0, -0.5).
    /// </summary>
    public static EmotionalVector operator *(EmotionalVector a, float b)
    {
        return new EmotionalVector(a.Hapinness * b, a.Expectation * b, a.Curiousity * b, a.Admiration * b);
    }

    public static EmotionalVector operator -(EmotionalVector a)
    {
        return new EmotionalVector(-a.Hapinness, -a.Expectation, -a.Curiousity, a.Admiration);
    }

    /// <summary>
    /// Builds a new all-zero vector on each read; GetTagReaction returns it when no tag matches.
    /// </summary>
    public static EmotionalVector Empty
    {
        get { return new EmotionalVector(0, 0, 0, 0); }
    }
}
