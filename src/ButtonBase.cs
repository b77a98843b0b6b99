using UnityEngine;

/// <summary>
/// Base for buttons that debounce clicks on unscaled time. After a click runs _OnClick, further
/// clicks are ignored until one second of real time has passed. On Android, subclasses that turn on
/// escape listening also have the back key trigger the same guarded click.
/// </summary>
public class ButtonBase : IgnoreTimeScale {
    
    private float _clickTime = 1.0f;
    private float _clickTimeLeft;

    private bool _listenToEscape;

    protected void SetListenToEscape(bool listen)
    {
        _listenToEscape = listen;
    }

    void Update()
    {
        UpdateRealTimeDelta();

        // The counter uses real time, so the debounce still runs out while timeScale is zero.
        _clickTimeLeft -= realTimeDelta;

        if(Application.platform == RuntimePlatform.Android && _listenToEscape)
        {
            // Only the frame the key goes down counts, so holding it closes one screen.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClick();
            }
        }

        // Clamping at zero keeps the counter from running far negative over long idle times;
        // IsClickable only tests for zero or less.
        if (_clickTimeLeft <= 0.0f)
        {
            _clickTimeLeft = 0.0f;
        }
	}

    protected bool IsClickable()
    {
        return _clickTimeLeft <= 0.0f;
    }

    protected void Clicked()
    {
        _clickTimeLeft = _clickTime;
    }

    protected virtual void _OnClick()
    {
    }

    private void OnClick()
    {
        if (IsClickable())
        {
            _OnClick();
            Clicked();
        }
    }
}
