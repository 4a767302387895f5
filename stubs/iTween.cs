// Replacement for the iTween tweening library, with only the two calls that src/ makes. A new tween
// on an object replaces the one it had.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Action<float> _step;
    float _time, _t;

    // Lleva el volumen y el pitch del AudioSource a esos valores en time segundos
    public static void AudioTo(GameObject target, float volume, float pitch, float time)
    {
        var source = target.GetComponent<AudioSource>();
        float v0 = source.volume, p0 = source.pitch;
        Tween(target, time, k =>
        {
            source.volume = v0 + (volume - v0) * k;
            source.pitch = p0 + (pitch - p0) * k;
        });
    }

    // Agranda la escala en amount y la devuelve a la de antes en time segundos
    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        var scale = target.transform.localScale;
        Tween(target, time, k => target.transform.localScale = scale + amount * (float)Math.Sin(k * Math.PI));
    }

    static void Tween(GameObject target, float time, Action<float> step)
    {
        var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween._step = step;
        tween._time = time;
        tween._t = 0;
    }

    void Update()
    {
        if (_step == null) return;
        _t = Math.Min(_t + Time.deltaTime, _time);
        _step(_t / _time);
        if (_t >= _time) _step = null;
    }
}
