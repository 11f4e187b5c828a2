/*
 * Shows short on-screen messages and tests whether the network can be reached. Start publishes the
 * instance in the static Show, and RegularMessage queues text behind the "SystemMesage" animation.
 * CheckForInternetConnection uses Show both for the address and to report a failure, so it needs
 * Start to have run first.
 */
using UnityEngine;
using System.Collections;
using System.Net;

public class SystemMessaging : MonoBehaviour
{
    TextMesh systemText;
    Animator systemAnimator;
    public static SystemMessaging Show = null;
    public string checkAddress = "http://www.google.com"; // address the connection check opens

    void Start()
    {
        Show = this;
        systemText = transform.GetChild(0).GetChild(0).TextMesh();
        systemAnimator = transform.GetChild(0).Animator();
    }

    public void RegularMessage(string msgText)
    {
        StartCoroutine("QueueMessage", msgText);
    }

    IEnumerator QueueMessage(string msg)
    {
        // Waits in half-second steps while the animation is playing, so a new message does not
        // replace one still on screen.
        while (systemAnimator.GetCurrentAnimatorStateInfo(0).IsName("SystemMesage"))
        {
            yield return new WaitForSeconds(0.5f);
        }
        systemAnimator.Play("SystemMesage");
        systemText.text = msg;
        systemText.AdjustFontSize(false, true);
        yield return null;
    }

    public static bool CheckForInternetConnection()
    {
        WebResponse response = null;
        System.IO.Stream stream = null;
        try
        {
            // Blocks the main thread until the request succeeds, fails or passes three seconds;
            // any exception counts as no connection and shows a message.
            WebRequest request = WebRequest.Create(Show.checkAddress);
            request.Timeout = 3000;
            response = request.GetResponse();
            stream = response.GetResponseStream();
            return true;
        }
        catch
        {
            Show.RegularMessage("No Connection!");
            return false;
        }
        finally
        {
            // Runs on both paths, including after return true, so the response and stream are
            // released either way.
            if (response != null)
                response.Close();

            if (stream != null)
                stream.Dispose();
        }
    }
}
