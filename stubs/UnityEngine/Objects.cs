// Stand-in written for this project: not Unity, only the objects, components and messages that the
// scripts and the scene files call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// In this stub this is only a null check; Unity's version also treats a destroyed object as
    /// false.
    /// </summary>
    public static implicit operator bool(Object exists) => exists != null;
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public Transform transform;
    internal List<Component> components = new List<Component>();
    bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (active != value)
            Engine.Print($"{name} {(value ? "shown" : "hidden")}");
        active = value;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public bool CompareTag(string tag) => this.tag == tag;

    /// <summary>Calls the method on every script of this object; with no receiver, logs an error.</summary>
    public void SendMessage(string methodName, object value = null)
    {
        List<MonoBehaviour> receivers = components.OfType<MonoBehaviour>().Where(b => Engine.Method(b, methodName) != null).ToList();
        if (receivers.Count == 0)
            Debug.LogError($"SendMessage {methodName} has no receiver!");
        foreach (MonoBehaviour receiver in receivers)
            Engine.Call(receiver, methodName, value);
    }

    /// <summary>Reaches this object and all its children, collected before any is called.</summary>
    public void BroadcastMessage(string methodName, object value = null)
    {
        foreach (MonoBehaviour receiver in Family().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            Engine.Call(receiver, methodName, value);
    }

    IEnumerable<GameObject> Family() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Family()));

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);

    internal virtual void Tick()
    {
    }
}

/// <summary>World position and rotation; children keep their own world position.</summary>
public class Transform : Component, IEnumerable
{
    /// <summary>
    /// This is a plain world position, so moving a parent leaves its children where they are,
    /// unlike Unity, where children follow their parent.
    /// </summary>
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    internal List<Transform> children = new List<Transform>();
    Transform parentTransform;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

    public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));

    public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}

/// <summary>Sets a [SerializeField] private field from a scene file, as Unity's inspector does.</summary>
public static class Inspector
{
    public static T Set<T>(this T component, string field, object value) where T : Component
    {
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }
}
