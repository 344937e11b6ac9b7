/*
 * Scrolls an endless level with only two pattern objects, moving them past each other in turn
 * along patternsOffset. Start spawns one pattern as next and sets the trigger from current, which
 * must already be assigned in the scene. Each frame, once the character's x passes the trigger,
 * next moves to startPoint + patternsOffset × index and reinitializes. The trigger is then moved
 * to that pattern, and current and next swap.
 */
using UnityEngine;

public class PatternLoop : MonoBehaviour
{
    public Transform patternsPivot;
    public GameObject prefabOfPattern;
    public Vector3 startPoint;
    public Vector3 patternsOffset;
    public float xTrigger;
    public float xTriggerOffset;
    public int index;
    public EndlessPattern current;
    public EndlessPattern next;
    private EndlessPattern _bufferOfPattern;
    public bool rotate;

    private void Start()
    {
        BuildLevel();
    }

    private void Update()
    {
        Trigger();
    }

    //behavours
    void Trigger()
    {
        if(AbstractPlayableCharacter.instance.Position.x > xTrigger)
        {
            OnTrigger();
        }
    }

    void OnTrigger()
    {
        MoveNextForward();
    }

    //procedures
    void BuildLevel()
    {
        GameObject go = Instantiate(prefabOfPattern, patternsPivot);
        next = go.GetComponent<EndlessPattern>();

        if(rotate)
        {
            next.gameObject.transform.localEulerAngles = new Vector3(-90.0f, 0.0f, 0.0f);
        }
        else
        {
            next.gameObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }

        // The spawned pattern starts one offset behind startPoint, so the first move places it at
        // startPoint + patternsOffset.
        next.gameObject.transform.localPosition = startPoint - patternsOffset;
        MoveTriggerToStartPosition();
    }

    //triggers
    void MoveTriggerToStartPosition()
    {
        xTrigger = current.transform.position.x + xTriggerOffset;
    }

    void MoveNextForward()
    {
        // For example, with startPoint (0,0,0) and patternsOffset (20,0,0), index 1 puts a pattern
        // at local x 20 and index 2 at x 40, alternating between the two objects.
        index = index + 1;
        next.gameObject.transform.localPosition = startPoint + patternsOffset * index;

        next.Reinitialize();

        MoveTriggerNextPosition();
        _bufferOfPattern = current;
        current = next;
        next = _bufferOfPattern;
    }

    void MoveTriggerNextPosition()
    {
        // The trigger is taken from the pattern just moved, before the swap, so it ends up
        // xTriggerOffset past the new current.
        xTrigger = next.gameObject.transform.position.x + xTriggerOffset;
    }

    private void OnDrawGizmos()
    {
        if(AbstractPlayableCharacter.instance != null)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(new Vector3(xTrigger, AbstractPlayableCharacter.instance.Position.y, AbstractPlayableCharacter.instance.Position.z), 0.5f);
        }
    }
}
