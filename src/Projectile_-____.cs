using UnityEngine;

public class Projectile : MonoBehaviour
{
    public Projectile()
    {
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}

public class lightScript : MonoBehaviour
{
    public float Sqr;
    private bool Impact;

    // Use this for initialization
    private void Start()
    {
        Impact = true;
        GetComponent<Light>().intensity = 7.0f;

        // Signed square of the starting intensity: 7 * 7 * 1 = 49.
        Sqr = GetComponent<Light>().intensity * GetComponent<Light>().intensity *
              (GetComponent<Light>().intensity < 0 ? -1 : 1);
    }

    // Update is called once per frame
    private void Update()
    {
        if (Impact)
        {
            // 49 * 0.36 = 17.64 a second at any frame rate, 0.294 per frame at 60 fps.
            GetComponent<Light>().intensity -= (Time.deltaTime * Sqr) * 0.36f;

            if (GetComponent<Light>().intensity <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
