/*
 * Static helpers for gameplay math: easing toward targets, the velocity of a point on a spinning
 * body, 2D reflection, aim angles, rectangle overlap tests, gizmo outlines and prefab loading from
 * Resources.
 */
using UnityEngine;

public class VAlgorithms{
    public static Vector3 GetPointCentrifugalVelocity(Vector3 _center,
                                                      Vector3 _centerVelocity,
                                                      Vector3 _centerAngularVelocity,
                                                      Vector3 _point,
                                                      float _power){
        // With r as the point's offset from the center, subtracting r cross ω adds ω cross r, the
        // point's velocity from the spin. Then r, scaled by the squared angular speed and by
        // _power, adds an outward push.
        return _centerVelocity - Vector3.Cross(_point - _center, _centerAngularVelocity) + (_point - _center) * (Vector3.SqrMagnitude(_centerAngularVelocity)) * _power;
    }

    /// <summary>
    /// Moves x and y a fraction smooth of the way toward the target and leaves z as given: from 0
    /// toward 10 with 0.1 gives 1. Called every frame, the gap shrinks by that fraction on each
    /// call.
    /// </summary>
    public static Vector3 chaseSmooth(Vector3 sourcePos, Vector3 targetPos, float smooth = 0.1f){
        sourcePos.x += (targetPos.x - sourcePos.x) * smooth;
        sourcePos.y += (targetPos.y - sourcePos.y) * smooth;
        return sourcePos;
    }

    public static float chaseSmoothFloat(float source, float target, float smooth = 0.1f){
        source += (target - source) * smooth;
        return source;
    }

    public static Vector3 chaseSmoothX(Vector3 sourcePos, Vector3 targetPos, float smooth = 0.1f){
        sourcePos.x += (targetPos.x - sourcePos.x) * smooth;
        return sourcePos;
    }

    public static void Chase(ref float _valueFrom, float _valueTo, float _smooth, float _tolerance){
        // Same step as chaseSmoothFloat, written back through the reference.
        _valueFrom = _valueFrom + (_valueTo - _valueFrom) * _smooth;
    }

        //Computes and returns the angle between two axes
    public static float Aiming(float deltaX, float deltaY){
        // Atan2 takes x first here, so straight up (0, 1) gives 0, right (1, 0) gives -90 and left
        // gives 90. The angle turns counterclockwise from the y axis.
        return - Mathf.Atan2(deltaX, deltaY) * (180 / Mathf.PI);
    }

    //Computes and returns the outcoming vector for vector of impact and normal of surface
    public static Vector2 BouncingVector2D(Vector2 _vectorOfImpact, Vector2 _normalOfSurface){
        // Reflects v as v minus twice its projection on the normal, assuming a unit normal: v (1,
        // -1) against a floor with normal (0, 1) gives (1, 1).
        float x = (_vectorOfImpact.x) - 2 * ((_vectorOfImpact.x * _normalOfSurface.x + _vectorOfImpact.y * _normalOfSurface.y)) * _normalOfSurface.x;
        float y = (_vectorOfImpact.y) - 2 * ((_vectorOfImpact.x * _normalOfSurface.x + _vectorOfImpact.y * _normalOfSurface.y)) * _normalOfSurface.y;
        return new Vector2(x, y);
    }

    public static bool RectIntersection(float x, float y, float halfWidth, float halfHeight, float x2, float y2, float halfWidth2, float halfHeight2){
        // Boxes given by centers and half sizes overlap when they overlap on both axes. The strict
        // comparisons mean boxes that only touch at an edge count as apart.
        if (x + halfWidth > x2 - halfWidth2 && x - halfWidth < x2 + halfWidth2)
            if (y + halfHeight > y2 - halfHeight2 && y - halfHeight < y2 + halfHeight2)
                return true;
        return false;
    }

    public static bool RectDiagIntersection(Vector3 leftTop1, Vector3 rightDown1, Vector3 leftTop2, Vector3 rightDown2){
        // Same overlap test from corners, with y growing upward so each left-top corner has the
        // larger y.
        if (rightDown1.x > leftTop2.x && leftTop1.x < rightDown2.x)
            if (leftTop1.y > rightDown2.y && rightDown1.y < leftTop2.y)
                return true;
        return false;
    }

        //For gizmos
    public static void DrawRect(float x, float y, float halfWidth, float halfHeight){
        // Draws the outline on the z = 0 plane, so it must be called from a gizmo callback.
        Gizmos.DrawLine(new Vector3(x - halfWidth, y + halfHeight, 0), new Vector3(x + halfWidth, y + halfHeight, 0));
        Gizmos.DrawLine(new Vector3(x - halfWidth, y - halfHeight, 0), new Vector3(x + halfWidth, y - halfHeight, 0));
        Gizmos.DrawLine(new Vector3(x - halfWidth, y - halfHeight, 0), new Vector3(x - halfWidth, y + halfHeight, 0));
        Gizmos.DrawLine(new Vector3(x + halfWidth, y - halfHeight, 0), new Vector3(x + halfWidth, y + halfHeight, 0));
    }

    public static void loadPrefab(ref GameObject Variable, string fileName, string additionalInfo = "::"){
        // Loads from a Prefabs folder under Resources. On a miss, Variable is left null and an
        // error prefixed with additionalInfo is logged.
        Variable = (GameObject)Resources.Load("Prefabs/" + fileName, typeof(GameObject));
        if (Variable == null)Debug.LogError(additionalInfo + "Prefab not found: " + fileName);
    }
}
