// Stand-in for NGUI's EventDelegate: a callback given as a delegate or as a target and method name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds one callback, either a delegate or a target object and method name resolved by reflection;
/// unlike NGUI, this stub has no one-shot delegates, so running a list never removes any.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    private readonly Callback _callback;
    private readonly MonoBehaviour _target;
    private readonly string _methodName;
    private MethodInfo _method;

    public EventDelegate(Callback call)
    {
        _callback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        _target = target;
        _methodName = methodName;
    }

    /// <summary>Runs the callback; a by-name method is looked up on first use, private ones included.</summary>
    public bool Execute()
    {
        if (_callback != null)
        {
            _callback();
            return true;
        }
        if (_target == null || string.IsNullOrEmpty(_methodName))
        {
            return false;
        }
        if (_method == null)
        {
            _method = FindMethod(_target.GetType(), _methodName);
            if (_method == null)
            {
                Debug.LogError("Could not find method '" + _methodName + "' on " + _target.GetType().Name);
                return false;
            }
        }
        ParameterInfo[] infos = _method.GetParameters();
        object[] args = new object[infos.Length];
        for (int i = 0; i < infos.Length; i++)
        {
            Type type = infos[i].ParameterType;
            args[i] = infos[i].HasDefaultValue ? infos[i].DefaultValue
                : type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        _method.Invoke(_target, BindingFlags.DoNotWrapExceptions, null, args, null);
        return true;
    }

    /// <summary>Runs every delegate of the list in order; the list may change while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i]?.Execute();
        }
    }

    private static MethodInfo FindMethod(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            MethodInfo best = null;
            foreach (MethodInfo m in type.GetMethods(Flags))
            {
                if (m.Name == name && (best == null || m.GetParameters().Length < best.GetParameters().Length))
                {
                    best = m;
                }
            }
            if (best != null)
            {
                return best;
            }
        }
        return null;
    }
}
