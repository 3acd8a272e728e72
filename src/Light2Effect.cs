/*
 * Passes color, show and hide calls to each SpriteColor on this object or its children, found in
 * Awake; Play(Color) recolors without showing, so Play() is what makes the lights visible.
 */
using UnityEngine;

public class Light2Effect : Effect
{
    SpriteColor[] lights;

    void Awake()
    {
        lights = GetComponentsInChildren<SpriteColor>();
    }

    public override void Play(Color color)
    {
        for (int i = 0; i < lights.Length; ++i)
        {
            lights[i].SetColor(color);
		}
    }

    public override void Stop()
    {
        for (int i = 0; i < lights.Length; ++i)
        {
            lights[i].Hide();
        }
    }

    public override void Play()
    {
        for (int i = 0; i < lights.Length; ++i)
        {
            lights[i].Show();
        }
    }
}
