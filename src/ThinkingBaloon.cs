/*
 * Shows or hides the balloon, then places it above a card panel. It picks the first or second
 * panel by whether cards are inverted, using their other-side versions when the cutscene handler
 * reports a card animation suffix.
 */
using UnityEngine;

public class ThinkingBaloon : MonoBehaviour
{
    public GameObject PanelCarta01;
    public GameObject PanelCarta02;

    public GameObject PanelCarta01_OtherSide;
    public GameObject PanelCarta02_OtherSide;

    public void Show(bool b)
    {
        gameObject.SetActive(b);
        GameObject parentCards;
        if (CutscenesHandler.instance.CardAnimationSuffix == string.Empty)
        {
            parentCards = GameStateExtension.instance.invertedCards ? PanelCarta01 : PanelCarta02;
            // The balloon is mirrored horizontally unless cards are inverted, in both branches.
            gameObject.transform.localScale = GameStateExtension.instance.invertedCards ? new Vector3(+1, +1, +1) : new Vector3(-1, +1, +1);


        }
        else
        {
            parentCards = GameStateExtension.instance.invertedCards ? PanelCarta01_OtherSide : PanelCarta02_OtherSide;
            gameObject.transform.localScale = GameStateExtension.instance.invertedCards ? new Vector3(+1, +1, +1) : new Vector3(-1, +1, +1);
        }

        RectTransform rect = parentCards.GetComponent<RectTransform>();

        // Raised above the panel's position by a third of its rect height.
        transform.position = parentCards.transform.position + new Vector3(0, (rect.rect.height / 3), 0);
    }

}
