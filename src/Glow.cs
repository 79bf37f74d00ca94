/*
 * Pulses the alpha of a SpriteRenderer or UI Image between Min and Max on a 0–255 scale, reversing
 * direction at each end. A Duration of -1 runs forever, a positive Duration counts down, and zero
 * hides the renderer. Play restarts the pulse from Min and Stop hides it.
 */
using UnityEngine;
using UnityEngine.UI;


[ExecuteInEditMode]

public class Glow : MonoBehaviour
{

    SpriteRenderer _sprite;
    Image _Image;
    public float Max = 255;

    public float Min;

    public float GlowTime = 1;
    public float Value;

    public float Duration = -1;

    public GlowStatus Status;

    // Use this for initialization
    void Start()
    {
        _sprite = this.gameObject.GetComponent<SpriteRenderer>();
        _Image = this.gameObject.GetComponent<Image>();
        Value = Min;
    }

    // Update is called once per frame
    void Update()
    {
        if (Duration == -1 || Duration > 0)
        {

            if (_Image != null)
                _Image.enabled = true;
            else
                GetComponent<Renderer>().enabled = true;

            if (Duration > 0)
                Duration = Mathf.Clamp(Duration - Time.deltaTime, 0, Duration);

            if (Status == GlowStatus.Indo)
            {
                // The step is 255 per GlowTime seconds regardless of Min and Max. With Min 0, Max
                // 255 and GlowTime 1, a full rise takes one second.
                Value = Mathf.Clamp(Value + ((Time.deltaTime * 255 / GlowTime)), Min, Max);

                // Clamp makes Value land exactly on Max, which is what lets this equality flip the
                // direction.
                if (Value == Max)
                    Status = GlowStatus.Vindo;
            }
            else
            {
                Value = Mathf.Clamp(Value - ((Time.deltaTime * 255 / GlowTime)), Min, Max);

                if (Value == Min)
                    Status = GlowStatus.Indo;
            }

            if (_sprite != null)
                _sprite.color = new Color(_sprite.color.r, _sprite.color.g, _sprite.color.b, Value / 255);

            if (_Image != null)
                _Image.color = new Color(_Image.color.r, _Image.color.g, _Image.color.b, Value / 255);
        }
        else
        {
            if (_Image != null)
                _Image.enabled = false;
            else
                GetComponent<Renderer>().enabled = false;
        }
    }

    public void Play(float _duration = -1)
    {
        Duration = _duration;
        Value = Min;
        Status = GlowStatus.Indo;
    }

    public void Stop()
    {
        Duration = 0;
    }

}
