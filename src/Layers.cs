/// <summary>
/// Physics layers; the values are the engine's layer indices, since MoodLayer casts them directly.
/// </summary>
public enum Layers
{
    Default = 0,
    Ground = 9
}
