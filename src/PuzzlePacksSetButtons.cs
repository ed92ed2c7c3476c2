/*
 * Two frames after enabling, walks the child buttons whose names contain Pack and reads each pack
 * number from the name. For packs above 3, it shows whether the matching Unlockable is unlocked.
 * In the PuzzlePack panel, an unlocked pack becomes playable (StartPuzzlePack and its tweens
 * enabled, no BUY text), while a locked one shows BUY on green. In the Purchase panel the roles
 * flip: an unlocked pack is disabled and marked PURCHASED. Packs 1 to 3, and packs with no
 * matching Unlockable, keep whatever state the scene gave them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DataContracts;

public class PuzzlePacksSetButtons : MonoBehaviour
{
    public enum PanelType
    {
        PuzzlePack,
        Purchase,
    }
    
    public PanelType panel;
    
    private void Start()
    {
    }
    
    private void OnEnable() 
    {
        StartCoroutine(SetButtons());
    }
    
    public IEnumerator SetButtons()
    {
        // Waits two frames, then does nothing if the object is no longer active.
        yield return null;
        yield return null;
        
        if(gameObject.active == true)
        {
            foreach(Transform t in transform)
            {
                if(t.name.Contains("Pack"))
                {
                    // Takes the name from index 13 up to, but not including, its last character.
                    // For a 16-character name, these are the two characters at indexes 13 and 14.
                    // Convert throws if they are not a number.
                    string packNumber = t.name.Substring(13, t.name.Length - 14);
                    int pack = Convert.ToInt32(packNumber);
                    
                    if(pack > 3)
                    {
                        if(panel == PanelType.PuzzlePack)
                        {
                            // Unlockables are matched by the exact text Pack, a space and the
                            // number, such as Pack 4.
                            Unlockable u = PurchaseItems.UnlockableItems.Find(p => p.Name == "Pack " + pack);
                            if(u != null)
                            {
                                if(u.Unlocked)
                                {
                                    // With StartPuzzlePack and every UIButtonTween enabled, a
                                    // click opens the pack; in the locked branch below, disabling
                                    // them leaves the button inert on this panel.
                                    t.GetComponent<StartPuzzlePack>().enabled = true;
                                    UIButtonTween[] arTween = t.GetComponents<UIButtonTween>();
                                    foreach(UIButtonTween tw in arTween)
                                    {
                                        tw.enabled = true;
                                    }
                                    t.Find("Label Buy").GetComponent<UILabel>().text = string.Empty;
                                    t.Find("Background").GetComponent<UISlicedSprite>().color = Color.white;
                                }
                                else
                                {
                                    t.GetComponent<StartPuzzlePack>().enabled = false;
                                    UIButtonTween[] arTween = t.GetComponents<UIButtonTween>();
                                    foreach(UIButtonTween tw in arTween)
                                    {
                                        tw.enabled = false;
                                    }
                                    t.Find("Label Buy").GetComponent<UILabel>().text = "BUY";
                                    t.Find("Background").GetComponent<UISlicedSprite>().color = Color.green;
                                }
                            }
                        }
                        else if(panel == PanelType.Purchase)
                        {
                            Unlockable u = PurchaseItems.UnlockableItems.Find(p => p.Name == "Pack " + pack);
                            if(u != null)
                            {
                                if(u.Unlocked)
                                {
                                    // On the purchase panel, an owned pack cannot be clicked
                                    // again.
                                    t.GetComponent<UIButton>().isEnabled = false;
                                    t.Find("Label").GetComponent<UILabel>().color = Color.gray;
                                    t.Find("Label Purchased").GetComponent<UILabel>().text = "PURCHASED";
                                    t.Find("Background").GetComponent<UISlicedSprite>().color = Color.white;
                                }
                                else
                                {
                                    t.GetComponent<UIButton>().isEnabled = true;
                                    t.Find("Label").GetComponent<UILabel>().color = Color.white;
                                    t.Find("Label Purchased").GetComponent<UILabel>().text = string.Empty;
                                    t.Find("Background").GetComponent<UISlicedSprite>().color = Color.green;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
