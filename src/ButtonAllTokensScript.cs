/*
 * Shows a toggled panel listing the remaining transport tokens for the Fantom and for each
 * detective. Opening the panel rebuilds its text at once. While the panel stays open, Update
 * rebuilds the text whenever the game logic reports a token change.
 */
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;

public class ButtonAllTokensScript : MonoBehaviour
{
    [SerializeField] GameLogicScript logic;
    [SerializeField] GameObject panel;

    TextMeshProUGUI text;
    public void ButtonPress()
    {
        panel.SetActive(!panel.activeSelf);
        if (panel.activeSelf)
        {
            UpdateText();
        }
    }

    private string PlayerTransports(string player, Dictionary<Transport, int> transports)
    {
        // Throws if the dictionary lacks any of the three transports; for example it yields
        // "Fantom: Drožka 2, Taxi 2, Tramvaj 2".
        return $"{player}: Drožka {transports[Transport.Cab]}, Taxi {transports[Transport.Taxi]}, Tramvaj {transports[Transport.Tram]}\n";
    }

    public void UpdateText()
    {
        text.text = PrepareText();
    }

    // Start is called before the first frame update
    void Start()
    {
        text = panel.GetComponentInChildren<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        // The && skips the WereTokensUpdated call while the panel is hidden.
        if (!(panel.activeSelf && logic.WereTokensUpdated()))
        {
            return;
        }
        UpdateText();
    }

    private string PrepareText()
    {
        Dictionary<Transport, int> fanTokens = logic.FantomTokens;
        List<Dictionary<Transport, int>> detTokens = logic.DetectivesTokens;

        StringBuilder sb = new StringBuilder();
        sb.Append(PlayerTransports("Fantom", fanTokens));
        for (int i = 0; i < detTokens.Count; i++)
        {
            // Detectives are numbered from 1, so index 0 prints as "Detektiv 1".
            sb.Append(PlayerTransports($"Detektiv {i+1}", detTokens[i]));
        }
        return sb.ToString();
    }
}
