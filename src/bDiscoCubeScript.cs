/*
 * Pulses the object's uniform scale with a half sine wave, restarting the pulse about every π
 * seconds.
 */
using UnityEngine;

public class bDiscoCubeScript : MonoBehaviour
{
    public float _minimumScale;
    public float _maximumScale;
    public float _currentScale;
    public float _timer;
    public float _difference;

	void Start () 
	{
        // These assignments overwrite whatever was set in the Inspector.
        _minimumScale = 1.0f;
        _maximumScale = 1.3f;
        _difference = _maximumScale - _minimumScale;
        // The base is 1 + 0.3 / 2 = 1.15.
        _currentScale = _minimumScale + _difference / 2.0f;
        _timer = 0.0f;

        gameObject.transform.localScale = new Vector3(_currentScale, _currentScale, _currentScale);
	}

    void Update()
    {
        _timer += Time.deltaTime ;
        if (_timer > Mathf.PI)
        {
            _timer = 0.0f;
        }
        // Because _timer stays within [0, π], the sine is never negative, so the scale runs from
        // 1.15 up to 1.45 at π/2 and back down.
        float temp = Mathf.Sin(_timer) * _difference;

        gameObject.transform.localScale = new Vector3(_currentScale + temp, _currentScale + temp, _currentScale + temp);
    }
}
