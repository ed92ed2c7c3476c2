/*
 * Puts the menu panels back into their starting visibility when ResetPanels is called. Most panels
 * are switched on with all their children, a few sub-windows are hidden again, and the message and
 * account-prompt panels are switched off. Every panel field must be assigned, since each one is
 * used without a null check.
 */
using UnityEngine;

public class InitializePanelController : MonoBehaviour
{
    public GameObject achievementsPanel;
    public GameObject addCoinsPanel;
    public GameObject challengePanel;
    public GameObject choosePowerupsPanel;
    public GameObject coinsText;
    public GameObject createAccountPromptPanel;
    public GameObject freePlayPanel;
    public GameObject gameModesPanel;
    public GameObject instructionsPanel;
    public GameObject invitePanel;
    public GameObject mainMenuPanel;
    public GameObject messagePanel;
    public GameObject newAccountPanel;
    public GameObject shopPanel;
    public GameObject timedPanel;


    public void Start()
    {

    }

    public void Update()
    {

    }

    /// <summary>
    /// Each helper touches only its own panel, so the call order here does not matter; within a
    /// helper, the panel is enabled before its sub-windows are disabled.
    /// </summary>
    public void ResetPanels()
    {
        InitializeAchievementsPanel();
        InitializeAddCoinsPanel();
        InitializeChallengePanel();
        InitializeChoosePowerupsPanel();
        InitializeCoinsText();
        InitializeCreateAccountPromptPanel();
        InitializeFreePlayPanel();
        InitializeGameModesPanel();
        InitializeInstructionsPanel();
        InitializeInvitePanel();
        InitializeMainMenuPanel();
        InitializeMessagePanel();
        InitializeNewAccountPanel();
        InitializeShopPanel();
        InitializeTimedPanel();
    }

    private void InitializeAchievementsPanel()
    {
        achievementsPanel.SetActiveRecursively(true);
    }

    private void InitializeAddCoinsPanel()
    {
        addCoinsPanel.SetActiveRecursively(true);
        // These lines must follow the recursive enable above, which would otherwise switch the
        // sub-windows back on; FindChild returns null for a missing name, and the gameObject
        // access then throws.
        addCoinsPanel.transform.FindChild("MessageWindow").gameObject.SetActiveRecursively(false);
        addCoinsPanel.transform.FindChild("ProcessTrasactionWindow").gameObject.SetActiveRecursively(false);
        addCoinsPanel.transform.FindChild("TransactionCompleteWindow").gameObject.SetActiveRecursively(false);
    }

    private void InitializeChallengePanel()
    {
        challengePanel.SetActiveRecursively(true);
    }

    private void InitializeChoosePowerupsPanel()
    {
        choosePowerupsPanel.SetActiveRecursively(true);
        choosePowerupsPanel.transform.FindChild("TransactionCompleteWindow").gameObject.SetActiveRecursively(false);
    }

    private void InitializeCoinsText()
    {
        // Setting active changes only this object and not its children, unlike
        // SetActiveRecursively.
        coinsText.active = true;
    }

    private void InitializeCreateAccountPromptPanel()
    {
        // Hidden with all its children, so the prompt stays closed until something else opens it.
        createAccountPromptPanel.SetActiveRecursively(false);
    }

    private void InitializeFreePlayPanel()
    {
        freePlayPanel.active = true;
    }

    private void InitializeGameModesPanel()
    {
        gameModesPanel.SetActiveRecursively(true);
    }

    private void InitializeInstructionsPanel()
    {
        instructionsPanel.SetActiveRecursively(true);
    }

    private void InitializeInvitePanel()
    {
        invitePanel.SetActiveRecursively(true);
        // Only the email invite elements start hidden; the rest of the invite panel stays visible.
        invitePanel.transform.FindChild("EmailInviteElements").gameObject.SetActiveRecursively(false);
    }

    private void InitializeMainMenuPanel()
    {
        mainMenuPanel.SetActiveRecursively(true);
    }

    private void InitializeMessagePanel()
    {
        messagePanel.SetActiveRecursively(false);
    }

    private void InitializeNewAccountPanel()
    {
        newAccountPanel.SetActiveRecursively(true);
        newAccountPanel.transform.FindChild("EmailPanel").gameObject.SetActiveRecursively(false);
    }

    private void InitializeShopPanel()
    {
        shopPanel.SetActiveRecursively(true);
        // Uses the same enable-then-hide order as the add-coins panel, so the shop opens with no
        // transaction window showing.
        shopPanel.transform.FindChild("MessageWindow").gameObject.SetActiveRecursively(false);
        shopPanel.transform.FindChild("ProcessTransactionWindow").gameObject.SetActiveRecursively(false);
        shopPanel.transform.FindChild("TransactionCompleteWindow").gameObject.SetActiveRecursively(false);
    }

    private void InitializeTimedPanel()
    {
        timedPanel.active = true;
    }
}
