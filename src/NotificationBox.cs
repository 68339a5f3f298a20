using UnityEngine;

public class NotificationBox : MonoBehaviour
{
    public TextMesh Header;
    public TextMesh Description;

    private Transform myTransform;

    #region 3D Movement Constants

    /// <summary>
    /// Depth forced in every LateUpdate, so the box keeps this z however it is moved.
    /// </summary>
    private float depth = -13f; // The Unity Camera 2D seems to be off :P

    #endregion

    private void Start()
    {
        myTransform = transform;
    }

    public void ShowNotification(string headerText, string descriptionText)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        // Hides 3 seconds after the latest call; a later call cancels the pending hide.
        CancelInvoke("HideNotification");
        Invoke("HideNotification", 3f);

        Header.text = headerText;
        Description.text = descriptionText;
    }

    private void HideNotification()
    {
        gameObject.SetActive(false);
    }

    private void LateUpdate() // Update the position because the Unity 2D camera system is a piece of fail.
    {
        myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, depth);
    }
}
