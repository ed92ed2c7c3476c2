/*
 * On click, opens either the store rating page or a prefilled feedback email, choosing the paid or
 * free variant from PurchaseItems.GameVersion.
 */
using UnityEngine;

public class RateUs : MonoBehaviour
{
    public enum FeedbackType
    {
        RateUs,
        SendFeedBack,
    }

	public FeedbackType feedBack;
    
	private void OnClick () 
	{   
        if(feedBack == FeedbackType.RateUs)
        {
            // Only the exact values Full and Promo Full count as the paid build. Any other value,
            // including null, falls through to the free variant.
            if(PurchaseItems.GameVersion == "Full" || PurchaseItems.GameVersion == "Promo Full")
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvoro.vexpuzzles");
            }
            else
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvoro.vexpuzzlesfree");
            }
        }
        else if(feedBack == FeedbackType.SendFeedBack)
        {
            // Same paid-or-free test as above; the two mailto links differ only in the subject
            // line.
            if(PurchaseItems.GameVersion == "Full" || PurchaseItems.GameVersion == "Promo Full")
            {
                Application.OpenURL("mailto:contact@puzzlestudio.example?subject=Vex Puzzles Full Android Feedback&body");
            }
            else
            {
                Application.OpenURL("mailto:contact@puzzlestudio.example?subject=Vex Puzzles Android Feedback&body");
            }
        }
    }
}
