/*
 * Timed splash: the name object's alpha starts at the alpha field, fades in at 0.75 per second
 * from about one second and out from about four seconds, and between six and eight seconds
 * Level_To_Load is set to 0 and LoadingScreen is loaded.
 */
using UnityEngine;

public class Splash : MonoBehaviour 
{
	public GameObject name;

	public float alpha;

	public bool fadeIn;
    public bool fadeOut;

	public float timer;
	
	void Start () 
	{
		Color c = name.renderer.material.color;
		
		c.a = alpha;
		
		name.renderer.material.color = c;
	}

    void Update()
    {
        if (fadeIn)
        {
            Color c = name.renderer.material.color;

            alpha += Time.deltaTime * 0.75f;

            c.a = alpha;

            if (alpha >= 1.0)
            {
                fadeIn = false;
                alpha = 1;
            }

            name.renderer.material.color = c;
        }
        else if (fadeOut)
        {
            Color c = name.renderer.material.color;

            alpha -= Time.deltaTime * 0.75f;

            c.a = alpha;

            if (alpha <= 0.0)
            {
                fadeOut = false;
                alpha = 0;
            }

            name.renderer.material.color = c;
        }

        timer += Time.deltaTime;

        // The short windows only switch a fade on; the fade then runs until alpha reaches its
        // limit, about 1.33 seconds for a full fade.
        if (timer > 1f && timer < 1.2f)
        {
            fadeIn = true;
        }
        else if (timer > 4f && timer < 4.2f)
        {
            fadeOut = true;
        }
        else if (timer > 6f && timer < 8f)
        {
            PlayerPrefs.SetInt("Level_To_Load", 0);
            Application.LoadLevel("LoadingScreen");
        }
    }
}
