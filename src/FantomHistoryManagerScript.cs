/*
 * Shows the fantom's move history as a toggleable panel with one row per turn. PrepareTurns must
 * run first, because it creates the rows and records which turns reveal a position. UpdateTurn
 * then fills in a turn's transport, plus its position when that turn is visible.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;


public class FantomHistoryManagerScript : MonoBehaviour
{
    [SerializeField] private GameObject panel;
    [SerializeField] private GameObject historyObject;
    [SerializeField] private HistoryItemScript historyItemScript;
    [SerializeField] private TextMeshProUGUI text;
    private HashSet<int> visibleTurns;
    private readonly List<HistoryItemScript> turns = new List<HistoryItemScript>();
    
    void Start()
    {
        historyObject.SetActive(false);
    }

    public void ButtonClick()
    {
        historyObject.SetActive(!historyObject.activeSelf);
    }

    /// <summary>
    /// Each row takes 82 units, an 80 height plus a 2 divider. For 24 turns the panel becomes 1968
    /// tall, and row i sits at y = -(i-1)*82.
    /// </summary>
    public void PrepareTurns(HashSet<int> turnsVisible, int count)
    {
        float height = 80;
        float divider = 2;
        visibleTurns = turnsVisible;
        var panelTransform = panel.GetComponent<RectTransform>();
        if (panelTransform != null)
        {
            var sizeDelta = panelTransform.sizeDelta;
            sizeDelta.y = count * (height+divider);
            panelTransform.sizeDelta = sizeDelta;
        }
        
        for (int i = 1; i <= count; i++)
        {
            var item = Instantiate(historyItemScript, panel.transform);
            item.Prepare(i, turnsVisible.Contains(i));
            item.transform.localPosition = new Vector3(0, (i-1) * -(height+divider), 0);
            turns.Add(item);
        }
    }

    /// <summary>
    /// turnCounter is 1-based and indexes the rows built by PrepareTurns. On hidden turns the
    /// position is never written, while the transport is always shown.
    /// </summary>
    public void UpdateTurn(int turnCounter, Transport tr, int position = 0)
    {
        if (visibleTurns.Contains(turnCounter))
        {
            turns[turnCounter - 1].UpdatePosition(position.ToString());
        }
        
        turns[turnCounter - 1].UpdateTransport(tr.ToText());
    }
}
