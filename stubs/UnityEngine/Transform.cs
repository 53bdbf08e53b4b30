// Stand-in for Unity (UnityEngine): Transform, a real position/rotation/scale hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    internal Transform parentT;
    internal readonly List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    Quaternion _localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Quaternion localRotation { get { return _localRotation; } set { _localRotation = Norm(value); } }
    static Quaternion Norm(Quaternion q)
    {
        float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return n > 0 ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : Quaternion.identity;
    }
    public Vector3 position
    {
        get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
        set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
    }
    public Quaternion rotation
    {
        get { return parentT == null ? _localRotation : parentT.rotation * _localRotation; }
        set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
    }
    public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
    public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;
    public Vector3 forward => rotation * Vector3.forward;
    public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }

    public Transform parent { get { return parentT; } set { SetParent(value, true); } }
    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (p == parentT) return;
        for (Transform t = p; t != null; t = t.parentT) if (t == this) return;
        Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
        Host.ChangeActivation(this, () =>
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
        });
        if (!worldPositionStays) return;
        position = pos; rotation = rot;
        Vector3 ps = p == null ? Vector3.one : p.lossyScale;
        localScale = new Vector3(ps.x != 0 ? scale.x / ps.x : scale.x, ps.y != 0 ? scale.y / ps.y : scale.y, ps.z != 0 ? scale.z / ps.z : scale.z);
    }
    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    public Vector3 TransformPoint(Vector3 p)
    {
        Vector3 v = localPosition + _localRotation * Vector3.Scale(localScale, p);
        return parentT == null ? v : parentT.TransformPoint(v);
    }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        if (parentT != null) p = parentT.InverseTransformPoint(p);
        Vector3 v = Quaternion.Inverse(_localRotation) * (p - localPosition);
        return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
    }
    static float Div(float a, float b) => b == 0 ? 0 : a / b;

    public void Translate(Vector3 v) => Translate(v, Space.Self);
    public void Translate(Vector3 v, Space space) => position += space == Space.World ? v : rotation * v;
    public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
    public void Rotate(Vector3 e) => Rotate(e, Space.Self);
    public void Rotate(Vector3 e, Space space)
    {
        Quaternion q = Quaternion.Euler(e);
        if (space == Space.Self) localRotation = _localRotation * q;
        else rotation = q * rotation;
    }
    public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
}
