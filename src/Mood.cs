/// <summary>
/// A character's mood; CALM comes first, so a new character starts calm.
/// </summary>
public enum Mood
{
    CALM,
    HAPPY,
    SAD,
    ANGRY,
    AFRAID,
    BRAVE,
    IN_LOVE,
    KNOCKED_OUT
}

/// <summary>
/// How a character reacts to a calm one; NONE, the default, changes nothing.
/// </summary>
public enum CalmReaction
{
    NONE,
    BECOME_ANGRY
}

public enum BraveReaction
{
    NONE,
    BECOME_KOCKEDOUT,
    BECOME_INLOVE
}

public enum AngerReaction
{
    FIGHT,
    FLIGHT
}

public enum PanicReaction
{
    PANIC,
    ANGER
}

public enum HappyReaction
{
    HAPPY,
    ANGRY,
    LOVE
}

public enum SadnessReaction
{
    BECOME_HAPPY,
    BECOME_CALM,
    BECOME_ANGRY
}
