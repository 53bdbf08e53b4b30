/*
 * Pulses a sprite's alpha up and down while active; it starts active only on the tutorial level.
 */
using UnityEngine;

public class Blinking : MonoBehaviour {
    [SerializeField] private tk2dSprite _sprite;
    [SerializeField] private int _speed;
    private bool _isActive;
    private int _alphaSign = 1;
    
    void Start() {
        if (PlayerInfo.instance.isTutorialLevel) {
            _isActive = true;
        }
    }

    public bool IsActive {
        get { return _isActive; }
        set {
            _isActive = value;
            if (!_isActive) {
                _sprite.color += new Color(0.0f, 0.0f, 0.0f, 1.0f);
            }
        }
    }

    void Update() {
        if (IsActive) {
            // The direction flips only after alpha leaves 0..1, so it overshoots by up to one
            // step; with _speed 2 at 60 fps, a step is about 0.033.
            if (_sprite.color.a > 1.0f) {
                _alphaSign = -1;
            }
            if (_sprite.color.a < 0.0f) {
                _alphaSign = 1;
            }
            _sprite.color += new Color(0.0f, 0.0f, 0.0f, _alphaSign*_speed*Time.deltaTime);
        }
    }
}
