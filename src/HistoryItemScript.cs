/*
 * One row of a turn-history list, filling three text labels with a turn number, a position and a
 * transport.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HistoryItemScript : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI turnText;
    [SerializeField] private TextMeshProUGUI positionText;
    [SerializeField] private TextMeshProUGUI transportText;
    public void Prepare(int turn, bool visible = false)
    {
        turnText.text = turn.ToString();
        // The colour only changes when visible is true; otherwise it keeps whatever colour it
        // already had.
        if (visible)
            turnText.color = Color.red;
    }

    public void UpdateTransport(string text)
    {
        transportText.text = text;
    }

    public void UpdatePosition(string text)
    {
        positionText.text = text;
    }
}
