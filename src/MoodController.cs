/*
 * Holds a character's mood and its matching MoodSpec, and spreads moods between characters on
 * contact. A collision with another MoodController's body calls ReceiveMood, which picks a target
 * mood from the other character's mood and this character's reaction settings. The change is
 * applied through DelaySetMood after contagionDelay, and a newer contagion cancels a pending one.
 * SetMood is the immediate path used by triggers, colliders and hits. Update re-resolves moodSpec
 * from mood every frame, including in edit mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class MoodController : MonoBehaviour
{
    public Mood mood;
    public MoodSpec moodSpec;
    public List<MoodSpec> moods;
    public float contagionDelay = 0.5f;
    public GameObject moodChangeEffect;
    public CalmReaction calmReaction;
    public BraveReaction braveReaction;

    public AngerReaction angerReaction = AngerReaction.FIGHT;
    public PanicReaction panicReaction = PanicReaction.PANIC;
    public HappyReaction happyReaction = HappyReaction.HAPPY;
    public SadnessReaction sadnessReaction = SadnessReaction.BECOME_CALM;

    public Coroutine delayedSetMood;

    // Start is called before the first frame update
    void Start()
    {
        // Find returns null when no spec matches, which leaves moodSpec null until a matching spec
        // exists.
        moodSpec = moods.Find(m => m.mood == mood);
    }

    public void SetMood(Mood newMood)
    {
        // Setting the current mood again does nothing: no effect and no sound.
        if (newMood == mood)
        {
            return;
        }
        var newMoodSpec = moods.Find(m => m.mood == newMood);
        // A mood with no spec in the list is rejected, so a successful call always leaves mood and
        // moodSpec in agreement.
        if (newMoodSpec == null)
        {
            return;
        }
        mood = newMood;
        moodSpec = newMoodSpec;

        if (moodChangeEffect)
        {
            // This method only activates the effect object and never deactivates it.
            moodChangeEffect.SetActive(true);
        }

        SoundManager.PlayMoodChange(mood);
    }

    private void Update()
    {
        moodSpec = moods.Find(m => m.mood == mood);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Contacts with bodies that have no Rigidbody2D, or no MoodController above them, are
        // ignored.
        var otherMoodController = collision.rigidbody ? collision.rigidbody.GetComponentInParent<MoodController>() : null;
        if (!otherMoodController)
        {
            return;
        }

        // Both characters in a collision get this callback, so contagion is evaluated in each
        // direction using the moods as they stand at contact.
        ReceiveMood(otherMoodController);
    }

    IEnumerator DelaySetMoodInternal(Mood newMood)
    {
        yield return new WaitForSeconds(contagionDelay);
        // A character that became immune while the change was pending keeps its mood.
        if (mood != Mood.KNOCKED_OUT && mood != Mood.IN_LOVE)
        {
            SetMood(newMood);
        }
    }

    void DelaySetMood(Mood newMood)
    {
        // Only one change can be pending at a time: the newest contact replaces the previous
        // target and restarts the delay.
        if (delayedSetMood != null)
        {
            StopCoroutine(delayedSetMood);
        }
        delayedSetMood = StartCoroutine(DelaySetMoodInternal(newMood));
    }

    public void ReceiveMood(MoodController otherMoodController)
    {
        // check against current mood
        var otherMood = otherMoodController.mood;
        // Knocked-out and in-love characters are immune to contagion.
        if (mood == Mood.KNOCKED_OUT)
        {
            return;
        }
        if (mood == Mood.IN_LOVE)
        {
            return;
        }

        // react to other moods
        switch (otherMood)
        {
            case Mood.ANGRY:
                switch (angerReaction)
                {
                    case AngerReaction.FIGHT:
                        DelaySetMood(Mood.ANGRY);
                        return;
                    case AngerReaction.FLIGHT:
                        DelaySetMood(Mood.AFRAID);
                        return;
                }
                // Reaction values not handled in a case break out of the switch and reach the
                // sadness check below instead of returning.
                break;
            case Mood.AFRAID:
                switch (panicReaction)
                {
                    case PanicReaction.PANIC:
                        DelaySetMood(Mood.AFRAID);
                        return;
                    case PanicReaction.ANGER:
                        DelaySetMood(Mood.ANGRY);
                        return;
                }
                break;
            case Mood.CALM:
                if (calmReaction == CalmReaction.BECOME_ANGRY)
                {
                    DelaySetMood(Mood.ANGRY);
                    return;
                }
                break;
            case Mood.HAPPY:
                switch (happyReaction)
                {
                    case HappyReaction.HAPPY:
                        DelaySetMood(Mood.HAPPY);
                        return;
                    case HappyReaction.ANGRY:
                        DelaySetMood(Mood.ANGRY);
                        return;
                    case HappyReaction.LOVE:
                        // Love needs both characters set to LOVE; otherwise happiness spreads
                        // instead. Example: when two happy characters with LOVE reactions collide,
                        // each schedules IN_LOVE.
                        if (otherMoodController.happyReaction == HappyReaction.LOVE)
                        {
                            DelaySetMood(Mood.IN_LOVE);
                        }
                        else
                        {
                            DelaySetMood(Mood.HAPPY);
                        }
                        return;
                }
                break;
            case Mood.IN_LOVE:
                // Being in love spreads only to characters whose happyReaction is LOVE.
                if (happyReaction == HappyReaction.LOVE)
                {
                    DelaySetMood(Mood.IN_LOVE);
                    return;
                }
                break;
            case Mood.BRAVE:
                switch (braveReaction)
                {
                    case BraveReaction.BECOME_KOCKEDOUT:
                        DelaySetMood(Mood.KNOCKED_OUT);
                        return;
                    case BraveReaction.BECOME_INLOVE:
                        DelaySetMood(Mood.IN_LOVE);
                        return;
                }
                break;
        }

        // Reached only when no reaction above returned. Example: a sad character with
        // happyReaction HAPPY that touches a happy one becomes happy through the case above and
        // never gets here. A sad character with happyReaction LOVE that touches a happy one
        // without LOVE is also handled above, by the else branch that schedules HAPPY.
        if (mood == Mood.SAD)
        {
            switch (otherMood)
            {
                case Mood.CALM:
                case Mood.HAPPY:
                case Mood.IN_LOVE:
                    switch (sadnessReaction)
                    {
                        case SadnessReaction.BECOME_HAPPY:
                            DelaySetMood(Mood.HAPPY);
                            break;
                        case SadnessReaction.BECOME_CALM:
                            DelaySetMood(Mood.CALM);
                            break;
                        case SadnessReaction.BECOME_ANGRY:
                            DelaySetMood(Mood.ANGRY);
                            break;
                    }
                    break;
            }
        }
    }
}
