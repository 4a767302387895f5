using UnityEngine;
using System.Collections.Generic;

public delegate void EventDel(object eventObjects); //Callback de un evento, con su parámetro opcional

public static class EvHandler
{
    /// <summary>
    /// Each name holds one callback.
    /// </summary>
    private static Dictionary<string, EventDel> Events = new Dictionary<string, EventDel>();
    public static void CreateEvent(string evName, EventDel callback) //Agrego un evento con un nombre específico para invocarlo después
    {
        // Creating a name that already exists replaces the old callback instead of adding to it.
        if (Events.ContainsKey(evName))
        {
            Events.Remove(evName);
        }
        Events.Add(evName, callback);
    }

    public static void DispatchEvent(string evName) //Invoca un evento según el nombre pasado
    {
        // An unknown name only logs, so the event must be created before it is dispatched. This
        // form passes null as the argument.
        if(Events.ContainsKey(evName))
            Events[evName](null);
        else
            Debug.Log("Event " + evName + " not found.Please verify event creation or script execution order");
    }

    public static void DispatchEvent(string evName, object eventObjects) //Invoca un evento según el nombre pasado y pasa los parámetros necesarios de un evento como parámetros
    {
        if(Events.ContainsKey(evName))
            Events[evName](eventObjects);
        else
            Debug.Log("Event " + evName + " not found.Please verify event creation or script execution order");
    }

    public static void EraseEvent(string evName) //Elimina un evento según el nombre pasado
    {
        // Removing a name that isn't present does nothing.
        Events.Remove(evName);
    }

    public static bool ContainsEvent(string evName) //Si contiene el evento por nombre devuelve true sino cae al else y devolvemos false
    {
		return Events.ContainsKey(evName);
	}

	public static void ResetEvents() //Reseteo eventos para "limpiar" el diccionario
    {
        // This clears every event, including OnTimerFinish as registered by MaskedTimer.
        Events.Clear();
    }
}
