using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Confirmation dialog: Z runs the stored action once, X or right-click closes without running it.
/// </summary>
public class caution : MonoBehaviour {
    public database database;
    public Text _detail;
    public UnityAction _action;
    void Start () {
        Caution_Off();
    }
    void Update () {
        if(Input.GetKeyUp(KeyCode.Z)) {
            Caution_Act();
            database.Play_Sfx(3);
        }
        if(Input.GetKeyUp(KeyCode.X) || Input.GetMouseButtonUp(1)) {
            Caution_Off();
            database.Play_Sfx(1);
        }
    }
    public void Caution_On(string _string, UnityAction tempAction) {
        gameObject.SetActive(true);
        if(_detail != null) { _detail.text = _string; }
        _action = tempAction;
    }
    public void Caution_Off() {
        gameObject.SetActive(false);
    }
    public void Caution_Act() {
        Caution_Off();
        // The action is cleared before it runs, so one confirm can't repeat it and an action that
        // opens a new caution keeps the new one.
        if(_action == null) { return; }
        UnityAction _act = _action;
        _action = null;
        _act.Invoke();
    }
}
