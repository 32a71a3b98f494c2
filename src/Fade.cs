/*
 * Plays a timed fade on an image. Fade_On shows the object, pauses the shared database and sets
 * the speed. Each frame the timer then raises the alpha and runs the queued action once after it
 * passes 1. It then lowers the alpha again, and past 3 it unpauses the database and hides the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Fade : MonoBehaviour
{
    public database database;
    public Image _image;
    float _speed = 0f;
    float _timer = 0f;
    UnityAction _action;

    void Start()
    {
        if (database == null) database = GameObject.FindWithTag("database").GetComponent<database>();
    }

    void Update()
    {
        Timer_Update();
    }

    void Timer_Update()
    {
        if (_timer > 3.0f)
        {
            database._pause = false;
            gameObject.SetActive(false);
            _timer = 0f;
            return;
        }

        if (_timer > 1.0f && _action != null)
        {
            _action.Invoke();
            _action = null;
        }

        _timer += Time.deltaTime * _speed;

        // Alpha follows the timer up to 2, then falls as 3 minus the timer: a timer of 0.5 and one
        // of 2.5 both give alpha 0.5.
        float _v = _timer <= 2.0f ? _timer : 3f - _timer;

        Image_Color(_v);
    }
    public void Fade_On(float _sp, UnityAction _a)
    {
        if (gameObject.activeSelf) return;
        gameObject.SetActive(true);

        // The speed is at least 2, so a full cycle lasts at most 1.5 seconds.
        _speed = _sp > 2f ? _sp : 2f;

        _action = _a;

        _timer = 0f;
        Image_Color(_timer);
        database._pause = true;
    }

    public void Action_Add(UnityAction _a)
    {
        _action += _a;
    }

    void Image_Color(float _t)
    {
        if (_image == null) return;
        _image.color = new Color(_image.color.r, _image.color.g, _image.color.b, _t);
    }
}
