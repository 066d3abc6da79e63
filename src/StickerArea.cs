/*
 * Makes the player crawl on a sticky surface. While a Player-tagged body touches it, by trigger or
 * by collision, every physics step overwrites the body's velocity with the sticker's own velocity
 * plus a fixed-speed drift. Entering contact zeroes the player's velocity.
 */
using Sytatro;
using UnityEngine;

public class StickerArea : MechanicBase
{
    [SerializeField]
    private bool _onlyVertical;//可以垂直移动
    [SerializeField]
    private bool _onlyHorizontal;//可以水平移动
    private Rigidbody2D playerRigidbody2D;
    private Vector3 prevPosition;
    [SerializeField]
    private float _gravity = 1;
    [SerializeField]
    private float _maxVelocity = 1;

    private Rigidbody2D PlayerRigidbody2D
    {
        get { return playerRigidbody2D; }
        // Every assignment, including clearing, resets prevPosition. This keeps the first velocity
        // estimate after contact from including movement made while the player was away.
        set
        {
            prevPosition = CachedTransform.position;

            playerRigidbody2D = value;

            if (playerRigidbody2D != null)
            {
                playerRigidbody2D.velocity = Vector2.zero;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            PlayerRigidbody2D = null;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            PlayerRigidbody2D = other.gameObject.rigidbody2D;
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            PlayerRigidbody2D = null;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            PlayerRigidbody2D = other.gameObject.rigidbody2D;
        }
    }


    void FixedUpdate()
    {
        // A zero or negative _maxVelocity turns crawling off.
        if (PlayerRigidbody2D != null && _maxVelocity > 0)
        {
            CrawlOnSticker();
        }
    }

    private Vector3 GetStickerVelocity()
    {
        // Takes the sticker's movement since the previous call over the step, so 0.1 units in a
        // 0.02 s step gives 5 units per second. It also updates prevPosition, so it must run once
        // per step.
        var velocity = (this.CachedTransform.position - prevPosition)/Time.deltaTime;
        prevPosition = CachedTransform.position;

        return velocity;
    }

    private void CrawlOnSticker()
    {
        var stickerVelocity = GetStickerVelocity();

        Vector3 toSticker = CachedTransform.position - PlayerRigidbody2D.transform.position;
        Vector3 up;

        // The sign of the dot product tells which side of the sticker the player is on. Up is
        // chosen to point from the player toward the sticker, and an exactly level player gets
        // zero.
        if (Vector3.Dot(toSticker, CachedTransform.up) < 0)
        {
            // игрок смотрит вверх
            up = -CachedTransform.up;
        }
        else if (Vector3.Dot(toSticker, CachedTransform.up) > 0)
        {
             up = CachedTransform.up;
        }
        else
        {
             up = Vector3.zero;
        }

        // The drift is world down plus that push, normalized and scaled by _maxVelocity. If the
        // push exactly cancels down, the sum normalizes to zero and only the sticker's velocity
        // remains.
        PlayerRigidbody2D.velocity = stickerVelocity + (Vector3.down + up).normalized*_maxVelocity;
    }
}
