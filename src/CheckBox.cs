/*
 * Shows a checkbox as one of two sprite objects. Toggle flips each object's active flag, so they
 * stay opposite only if they start that way, while IsChecked sets both outright and defaults to
 * checked.
 */
using UnityEngine;

public class CheckBox : MonoBehaviour
{
    public GameObject UncheckedBoxSprite;
    public GameObject CheckedBoxSprite;
    private bool isChecked;

    public void Toggle()
    {
        UncheckedBoxSprite.SetActive(!UncheckedBoxSprite.activeSelf);
        CheckedBoxSprite.SetActive(!CheckedBoxSprite.activeSelf);
    }

    public void IsChecked(bool value = true)
    {
        UncheckedBoxSprite.SetActive(!value);
        CheckedBoxSprite.SetActive(value);
    }
}
