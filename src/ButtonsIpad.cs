/*
 * Unity component exposing two public offsets; all its methods have empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonsIpad : MonoBehaviour
{
    public float offset_x;
    public float offset_y;
    public virtual void Start() {}
    public virtual void Update() {}
    public virtual void Main() {}
}
