/*
 * Spawns and animates the board figures: one fantom and a chosen number of numbered detectives.
 * Each figure is made from a prefab, parked at (-50, -50), tinted, given a sprite, and labelled in
 * black or white depending on its background brightness. Detective colours are drawn at random and
 * redrawn until each is far enough from the fantom colour and from every earlier detective colour.
 * Moves run as coroutines that slide a figure to its target at z = -10. SetNumberOfDetectives and
 * PrepareFantom must run first, because the move and visibility methods use the lists and fantom
 * object they create.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FigureRendererScript : MonoBehaviour
{
    [Header("Fantom")]
    [SerializeField] private Sprite FantomSprite;
    [SerializeField] private GameObject FantomPrefab;
    [SerializeField] private Color FantomColor = Color.green;
    
    private GameObject fantomObject;
    
    [Header("Detectives")]
    [SerializeField] private Sprite DetectiveSprite;
    private List<Color> detectiveColors;
    [SerializeField] private GameObject DetectivePrefab;
    private List<GameObject> detectiveObjects;
    
    /// <summary>
    /// Threshold on Euclidean RGB distance. With channels in 0..1, the largest possible distance is
    /// sqrt(3), about 1.73.
    /// </summary>
    private readonly float minColorDifference = 0.4f;
    
        
    /// <summary>
    /// Each call starts fresh lists, so colour uniqueness is checked only against detectives made
    /// in this call. Labels run "1".."num", so label i+1 matches the index i that MoveDetective
    /// takes.
    /// </summary>
    public void SetNumberOfDetectives(int num)
    {
        detectiveColors = new List<Color>();
        detectiveObjects = new List<GameObject>();
        
        for (int i=0; i<num; i++)
        {
            // The colour is added to detectiveColors only after it is chosen, so later detectives
            // are checked against it.
            Color color = GetUniqueRandomColor();
            detectiveColors.Add(color);
            GameObject detectiveObject = Instantiate(DetectivePrefab);
            InitializeFigureObject(detectiveObject, color, DetectiveSprite, $"{i+1}");
            detectiveObjects.Add(detectiveObject);
        }
        
    }

    public void PrepareFantom()
    {
        fantomObject = Instantiate(FantomPrefab);
        InitializeFigureObject(fantomObject, FantomColor, FantomSprite, "Fantom");
    }

    private void InitializeFigureObject(GameObject obj, Color color, Sprite sprite, string text)
    {
        obj.transform.position = new Vector3(-50, -50, 0);
        
        var spriteRen = obj.GetComponent<SpriteRenderer>();
        spriteRen.sprite = sprite;
        spriteRen.color = color;
        
        var textComp = obj.GetComponentInChildren<TextMeshPro>();
        textComp.text = text;
        // For example, pure yellow (1, 1, 0) gives luminance 0.886 and contrast 1.05 / 0.936 ≈
        // 1.12, which is below 4.5, so the label turns black.
        textComp.color = ColorUtility.IsColorTooBrightForWhiteText(color) ? Color.black : Color.white;
    }
    
    
    private Color GetUniqueRandomColor()
    {
        Color color = ColorUtility.RandomColor();
        while (IsColorSimilar(color))
        {
            color = ColorUtility.RandomColor();
        }

        return color;
    }

    /// <summary>
    /// Only the sprite renderer is switched, so the label and the object stay active. The three
    /// methods below instead toggle the whole object.
    /// </summary>
    public void VisibilityFantom(bool vis)
    {
        fantomObject.GetComponent<SpriteRenderer>().enabled = vis;
    }

    public void SwapVisibilityFantom()
    {
        fantomObject.SetActive(!fantomObject.activeSelf);
    }
    
    public void HideFantom()
    {
        fantomObject.SetActive(false);
    }
    
    public void ShowFantom()
    {
        fantomObject.SetActive(true);
    }

    /// <summary>
    /// Returns true at the first stored colour closer than minColorDifference. Passing false skips
    /// the fantom comparison.
    /// </summary>
    private bool IsColorSimilar(Color color, bool checkWithFantom=true)
    {
        if (checkWithFantom && ColorUtility.ColorDistance(color, FantomColor) < minColorDifference)
        {
            return true;
        }
        
        foreach (var detectiveColor in detectiveColors)
        {
            if (ColorUtility.ColorDistance(color, detectiveColor) < minColorDifference)
            {
                return true;
            }
        }
        
        return false;
    }

    public void MoveDetective(int index, Vector2 pos, float duration=1f)
    {
        StartCoroutine(MoveObjectToTarget(detectiveObjects[index], new Vector3(pos.x,pos.y,-10), duration));
    }
    
    public void MoveFantom(Vector2 pos, float duration=1f)
    {
        StartCoroutine(MoveObjectToTarget(fantomObject, new Vector3(pos.x,pos.y,-10), duration));
    }

    /// <summary>
    /// Lerps from the position held when the coroutine starts. If duration is zero or less, the
    /// loop is skipped and the object snaps to the target. The final assignment removes any
    /// leftover gap after the last frame.
    /// </summary>
    IEnumerator MoveObjectToTarget(GameObject objectToMove, Vector3 target, float duration)
    {
        Vector3 start = objectToMove.transform.position;
        float elapsedTime = 0;

        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            float t = Mathf.Clamp01(elapsedTime / duration);
            objectToMove.transform.position = Vector3.Lerp(start, target, t);
            yield return null;
        }

        objectToMove.transform.position = target;
    }
}
