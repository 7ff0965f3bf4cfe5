// Stand-in for the Behavior Designer runtime: a small working replacement, the members src/ calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        // True once bound to a named variable of a tree: tasks holding this instance share it.
        public bool IsShared { get; internal set; }
    }

    public class SharedVariable<T> : SharedVariable
    {
        public T Value { get; set; }

        // Nothing assigned.
        public bool IsNone => Value == null;
    }

    public class SharedGameObject : SharedVariable<GameObject> { }
    public class SharedTransform : SharedVariable<Transform> { }
    public class SharedVector3 : SharedVariable<Vector3> { }
    public class SharedString : SharedVariable<string> { }
    public class SharedObject : SharedVariable<UnityEngine.Object> { }

    public class SharedBool : SharedVariable<bool> { public static implicit operator SharedBool(bool value) => new SharedBool { Value = value }; }
    public class SharedInt : SharedVariable<int> { public static implicit operator SharedInt(int value) => new SharedInt { Value = value }; }
    public class SharedFloat : SharedVariable<float> { public static implicit operator SharedFloat(float value) => new SharedFloat { Value = value }; }

    public class BehaviorTree : MonoBehaviour
    {
        readonly Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();
        readonly Dictionary<string, Delegate> events = new Dictionary<string, Delegate>();

        public void SetVariable(string name, SharedVariable value)
        {
            value.IsShared = true;
            variables[name] = value;
        }

        public SharedVariable GetVariable(string name) => variables.GetValueOrDefault(name);

        public void RegisterEvent<T>(string name, System.Action<T> handler) => events[name] = Delegate.Combine(events.GetValueOrDefault(name), handler);

        public void SendEvent<T>(string name, T arg) => (events.GetValueOrDefault(name) as System.Action<T>)?.Invoke(arg);
    }

    // Hands each [InheritedField] field to the referenced tree as its variable of the same name.
    public class BehaviorTreeReference : Tasks.Action
    {
        public BehaviorTree referencedTree;

        public override void OnStart()
        {
            foreach (FieldInfo field in GetType().GetFields())
                if (field.IsDefined(typeof(InheritedFieldAttribute)))
                    referencedTree.SetVariable(field.Name, (SharedVariable)field.GetValue(this));
        }
    }

    public class InheritedFieldAttribute : Attribute { }
}

namespace BehaviorDesigner.Runtime.Tasks
{
    /// <summary>
    /// Behavior Designer's TaskStatus also has Inactive as its first member; without it here, a
    /// default TaskStatus is Failure.
    /// </summary>
    public enum TaskStatus { Failure, Success, Running }

    public abstract class Task
    {
        // The owner of the tree; set by the host.
        public GameObject gameObject;

        // As the runtime does, every shared variable field starts with a variable of its own.
        protected Task()
        {
            foreach (FieldInfo field in GetType().GetFields())
                if (typeof(SharedVariable).IsAssignableFrom(field.FieldType) && field.GetValue(this) == null)
                    field.SetValue(this, Activator.CreateInstance(field.FieldType));
        }

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public GameObject GetDefaultGameObject(GameObject go) => go == null ? gameObject : go;

        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() => TaskStatus.Success;
        public virtual void OnReset() { }
    }

    public abstract class Action : Task { }
    public abstract class Conditional : Task { }

    public class TaskCategoryAttribute : Attribute { public TaskCategoryAttribute(string category) { } }
    public class TaskDescriptionAttribute : Attribute { public TaskDescriptionAttribute(string description) { } }
    public class TaskIconAttribute : Attribute { public TaskIconAttribute(string iconPath) { } }
    public class RequiredComponentAttribute : Attribute { public RequiredComponentAttribute(Type componentType) { } }
}

namespace BehaviorDesigner.Runtime.Tasks.ObjectDrawers
{
    public class FloatSliderAttribute : Attribute { public FloatSliderAttribute(float min, float max) { } }
}
