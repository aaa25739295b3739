/*
 * Shows a short list of text or sprite messages in a fixed pool of slots cloned from a template,
 * with the newest in slot 0. Queueing copies each slot's content into the next one and drops the
 * oldest, instead of moving the objects. UpdateFade runs every frame, fades messages once they
 * pass m_MessageFadeTime, then pulls later slots up over the emptied one. SetFade is where a slot
 * is shown, hidden and given its alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/////////////////////////////////////////////////////////////////////////////////
public class MessageQueue : MonoBehaviour
{
    public bool m_SortOrder = true;
    public bool m_Vertical = true;
    public int m_Spacing = 18;
    /// <summary>
    /// Number of slots created in Awake, and the slot array is sized from it once.
    /// </summary>
    public int m_ItemCount = 8;
    public GameObject m_MessageTemplate;
    public bool m_UniqueMessageQueue;

    /// <summary>
    /// Seconds before a message starts fading; zero or less keeps every message fully visible.
    /// </summary>
    public float m_MessageFadeTime = 10.0f;
    /// <summary>
    /// Seconds the fade takes after m_MessageFadeTime has passed.
    /// </summary>
    public float m_MessageFadeLength = 1.0f;

    /// <summary>
    /// Pairs a slot's UI components with the time its message was shown.
    /// </summary>
    struct tMessage
    {
        public Text m_ChatItem;
        public Image m_ImageItem;
        public float m_Time;
        public float m_CachedFade;
        public tMessage(Text item, Image image)
        {
            m_ChatItem = item;
            m_ImageItem = image;
            m_Time = Time.time;
            m_CachedFade = 0.0f;
        }

        public void CopyFrom(tMessage other)
        {
            // Only content, visibility and timing move between slots; the UI objects stay where
            // Awake placed them.
            if (m_ChatItem != null)
            {
                m_ChatItem.text = other.m_ChatItem.text;
                m_ChatItem.gameObject.SetActive(other.m_ChatItem.IsActive());
            }

            if (m_ImageItem != null)
            {
                m_ImageItem.sprite = other.m_ImageItem.sprite;
                m_ImageItem.gameObject.SetActive(other.m_ImageItem.IsActive());
            }
            m_Time = other.m_Time;
            m_CachedFade = other.m_CachedFade;
        }

    }
    private tMessage[] m_ChatItems;
    /////////////////////////////////////////////////////////////////////////////////
    private void Awake()
    {
        m_ChatItems = new tMessage[m_ItemCount];
        for(int i = 0; i < m_ItemCount; i++)
        {
            GameObject go = GameObject.Instantiate(m_MessageTemplate) as GameObject;
            go.name = m_MessageTemplate.name + " (" +  i + ")";
            go.SetActive(false);
            // Clones share the template's parent and scale so they line up with it; the template
            // itself is never used as a slot.
            go.transform.SetParent(m_MessageTemplate.transform.parent);
            go.transform.localScale = m_MessageTemplate.transform.localScale;

            // Slot i sits i spacings from the template: with spacing 18, slot 3 is offset +54 when
            // m_SortOrder is true and -54 when false, on y if vertical and on x otherwise.
            float order = m_SortOrder ? 1.0f : -1.0f;
            float ys = order * m_Spacing * i;
            float vs = m_Vertical ? ys : 0.0f;
            float hs = m_Vertical ? 0 : ys;

            go.transform.localPosition = m_MessageTemplate.transform.localPosition + new Vector3(hs, vs, 0.0f);

            m_ChatItems[i] = new tMessage(go.GetComponent<Text>(), go.GetComponent<Image>());
        }
    }
    /////////////////////////////////////////////////////////////////////////////////
    public void Clear()
    {
        // Every slot is hidden, its time reset to zero, and its text and sprite emptied.
        for (int i = 0; i < m_ItemCount; i++)
        {
            SetFade(m_ChatItems[i], 0.0f);
            m_ChatItems[i].m_Time = 0.0f;
            if (m_ChatItems[i].m_ChatItem != null)
            {
                m_ChatItems[i].m_ChatItem.text = string.Empty;
            }
            if (m_ChatItems[i].m_ImageItem != null)
            {
                m_ChatItems[i].m_ImageItem.sprite = null;
            }
        }
    }
    /////////////////////////////////////////////////////////////////////////////////
    public void QueueMessage(string message, Sprite sprite = null)
    {
        // An empty message with no sprite is ignored.
        if(message.Length > 0 || sprite != null)
        {

            this.gameObject.SetActive(true);
            // In unique mode a slot with the same text or the same sprite is refreshed in place
            // instead of adding a new entry.
            if (m_UniqueMessageQueue)
            {
                for(int i = 0; i < m_ItemCount; i++)
                {
                    if((m_ChatItems[i].m_ChatItem != null && m_ChatItems[i].m_ChatItem.text == message) ||
                       (sprite != null && m_ChatItems[i].m_ImageItem != null && m_ChatItems[i].m_ImageItem.sprite == sprite))
                    {
                        SetFade(m_ChatItems[i], 1.0f);
                        m_ChatItems[i].m_Time = Time.time;
                        UpdateFade();
                        return;

                    }

                }

            }

            // Shifting starts from the end so each slot copies from a neighbour that has not been
            // overwritten yet; the last slot's old content is lost.
            for (int i = m_ItemCount - 1; i > 0; i--)
            {
                m_ChatItems[i].CopyFrom(m_ChatItems[i-1]);
            }
            UpdateFade();
            if (m_ChatItems[0].m_ChatItem != null)
            {
                m_ChatItems[0].m_ChatItem.text = message;
            }
            if (m_ChatItems[0].m_ImageItem != null)
            {
                m_ChatItems[0].m_ImageItem.sprite = sprite;
            }

            // Stamping the current time restarts the fade countdown for the new message.
            m_ChatItems[0].m_Time = Time.time;
            SetFade(m_ChatItems[0], 1.0f);
        }
    }
    /////////////////////////////////////////////////////////////////////////////////
    public void Update()
    {
        UpdateFade();
    }
    /////////////////////////////////////////////////////////////////////////////////
    private void SetFade(tMessage message, float percent)
    {
        // A slot with neither text nor sprite is always forced fully hidden.
        if ((message.m_ChatItem == null || message.m_ChatItem.text == string.Empty) &&
            (message.m_ImageItem == null || message.m_ImageItem.sprite == null))
        {
            percent = 0.0f;
        }

        // The Image's object is used when both exist; each slot needs a Text or an Image, because
        // go is used without a null check.
        GameObject go = null;
        if(message.m_ChatItem != null)
        {
            go = message.m_ChatItem.gameObject;
        }
        if (message.m_ImageItem != null)
        {
            go = message.m_ImageItem.gameObject;
        }

        // A percent of zero or less deactivates the object rather than leaving it invisible.
        bool isActive = percent > 0.0f;
        go.SetActive(isActive);
        message.m_CachedFade = percent;

        CanvasRenderer cr = go.GetComponent<CanvasRenderer>();
        // GetComponentInChildren also searches the object itself, so cr2 may be the same renderer
        // as cr.
        CanvasRenderer cr2 = go.GetComponentInChildren<CanvasRenderer>();
        if (cr != null)
        {
            cr.SetAlpha(percent);
        }
        if(cr2 != null)
        {
            cr2.SetAlpha(percent);
        }

        Image image = go.GetComponentInChildren<Image>();
        if(image != null)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, percent);
        }
    }
    /////////////////////////////////////////////////////////////////////////////////
    public void ShowAllMessages()
    {
        // Guards against calls made before Awake has built the slots.
        if(m_ChatItems != null)
        {
            for (int i = 0; i < m_ItemCount; i++)
            {
                m_ChatItems[i].m_Time = Time.time;
                // Restarting each slot's time keeps it visible for another full m_MessageFadeTime;
                // empty slots stay hidden by SetFade's rule.
                SetFade(m_ChatItems[i], 1.0f);

            }
        }
    }
    /////////////////////////////////////////////////////////////////////////////////
    public void UpdateFade()
    {
        //go through looking for empty items to shift up
        for (int i = 0; i < m_ItemCount; i++)
        {
            // Age of the message in seconds since it was stamped.
            float item_dif = (Time.time - m_ChatItems[i].m_Time);
            if (item_dif > m_MessageFadeTime && m_MessageFadeTime > 0.0f)
            {
                // f is the fade time left: with fade time 10 and length 1, a message 10.25 seconds
                // old gives f 0.75 and 75 percent opacity. f is tested before dividing, so a zero
                // fade length never divides.
                float f = m_MessageFadeLength - (item_dif - m_MessageFadeTime);
                if(f > 0.0f)
                {
                    float fadePercent = f / m_MessageFadeLength;
                    SetFade(m_ChatItems[i], fadePercent);
                }
                else if(m_ChatItems[i].m_CachedFade > 0.0f)
                {
                    //disable the old one
                    SetFade(m_ChatItems[i], 0.0f);
                    // Later slots move up one place to close the gap, and i is then decremented so
                    // the slot now at i is checked again in this same pass.
                    if((i + 1) < m_ItemCount)
                    {
                        bool didMove = false;
                        for(int j = i; (j + 1) < m_ItemCount; j++)
                        {
                            didMove = true;
                            m_ChatItems[j].CopyFrom(m_ChatItems[j + 1]);
                            SetFade(m_ChatItems[i], m_ChatItems[i].m_CachedFade);
                        }
                        if(didMove)
                        {
                            i--;
                        }
                    }

                }
                else
                {
                    SetFade(m_ChatItems[i], m_ChatItems[i].m_CachedFade);
                }

            }
            else
            {
                //reset, in case our message settings changed or a long time has passed
                //we don't want the player messages from 5 minutes ago to suddenly vanish

                SetFade(m_ChatItems[i], 1.0f);
            }
        }
    }
}
