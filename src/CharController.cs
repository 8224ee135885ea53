/*
 * Animates one spawned character. Stato picks a destination, sprite and sound by index, and move
 * then glides and grows the character until it reaches full scale and destroys it. hitMonkey
 * interrupts that path with a spinning arc toward a fixed point, then plays the character's sound.
 */
using UnityEngine;
using System.Collections;

public class CharController : MonoBehaviour {
    [SerializeField] private Vector3[] destinations;
    public Sprite[] charSprites;
    public AudioClip[] charSounds;
    public int charIndex;
    private Vector3 des;

    private Vector3 maxScale = new Vector3(1.5f, 1.5f, 1f);

    /// <summary>
    /// param[0] indexes destinations and param[1] indexes charSprites and charSounds, so all three
    /// arrays must cover those values; Mode1Controller sends its spawn point index and running
    /// count here.
    /// </summary>
    private void Stato(int[] param)
    {
        des = destinations[param[0]];
        charIndex = param[1];
        GetComponent<SpriteRenderer>().sprite = charSprites[charIndex];
        audio.clip = charSounds[charIndex];
        StartCoroutine(move());
    }

    private IEnumerator move()
    {
        float currentTime = 0f;
        Vector3 currentPos = transform.position;
        Vector3 currentScale = transform.localScale;
        // Both lerps use currentTime / 2, so position and scale arrive together after 2 seconds,
        // and the loop ends once scale.x reaches 1.5.
        do
        {
            transform.position = Vector3.Lerp(currentPos, des, currentTime / 2f);
            transform.localScale = Vector3.Lerp(currentScale, maxScale, currentTime / 2f);

            currentTime += Time.deltaTime;
            yield return null;
        } while (transform.localScale.x < maxScale.x);

        Destroy(gameObject);
    }

    private void hitMonkey()
    {
        // Stopping move first keeps it from destroying the object during the hit animation.
        StopAllCoroutines();
        transform.Find("Cloud").gameObject.SetActive(false);
        StartCoroutine(hitMonkeyMove());
    }

    private IEnumerator hitMonkeyMove()
    {
        Vector3 bending = Vector3.up;
        Vector3 pos = transform.position;
        Vector3 sca = transform.localScale;
        Vector3 desPosition = new Vector3(0f, 1.15f, 0f);
        float time = .5f;
        float currentTime = 0f;
        do
        {
            Vector3 currentPos = Vector3.Lerp(pos, desPosition, currentTime / time);
            transform.Rotate(new Vector3(0f, 0f, -2f), 10f);
            // The sine term lifts the path by up to one unit, peaking at 0.25 seconds, half of the
            // 0.5 second duration.
            currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01(currentTime / time) * Mathf.PI);
            currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01(currentTime / time) * Mathf.PI);
            currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01(currentTime / time) * Mathf.PI);
            transform.position = currentPos;
            transform.localScale = Vector3.Lerp(sca, maxScale, currentTime / time);
            currentTime += Time.deltaTime;
            yield return null;

        } while (currentTime <= time);
        transform.rotation = Quaternion.identity;
        audio.Play();
        Destroy(gameObject, .6f);
    }

}
