/*
 * Writes an item count into the Text on this object's second child, looking that child up once and
 * caching it.
 */
using UnityEngine;
using UnityEngine.UI;

public class isBag_Prop : MonoBehaviour
{
    private Text thisQuantity;

    public void Display_Quantity(int x)
    {
        if (thisQuantity == null)
        {
            thisQuantity = gameObject.transform.GetChild(1).gameObject.GetComponent<Text>();
        }
        thisQuantity.text = string.Empty + x;
    }
}
