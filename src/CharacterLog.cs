/*
 * Displays a character's current state as text that Update rewrites every frame. Start must run
 * first: it finds the Character and the hurt box on the parent, falls back to this object, and
 * gets the TextMesh. The static Instance points to whichever log started last.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class CharacterLog : MonoBehaviour
{
    public static CharacterLog Instance;

    private Character character;
    private DamageMovement damageMovement;
    private CharacterHurtBox hurtBox;
    private TextMesh text;
    private string log;

    private void Start()
    {
        Instance = this;

        character = this.transform.parent.GetComponent<Character>();
        if(character == null)
        {
            character = this.GetComponent<Character>();
        }
        hurtBox = this.transform.parent.GetChild(0).GetComponent<CharacterHurtBox>();
        if (hurtBox == null)
        {
            hurtBox = this.GetComponent<CharacterHurtBox>();
        }

        text = this.GetComponent<TextMesh>();
        text.characterSize = 0.1f;

        // Opponents get a negative x scale, which mirrors the text horizontally.
        if(character.TeamType == TeamType.Opponent)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }

    private void Update()
    {
        log = string.Empty;
        log += character.State.ToString()+"\n";

        text.text = log;
    }
}
