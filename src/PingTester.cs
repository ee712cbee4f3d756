/*
 * Pings a fixed address when asked and reports the result to setIfConectado on the same GameObject
 * through SendMessage. Update waits up to 15 seconds for the reply, then sends a "SIN CONECCION"
 * or "CON CONECCION" message with the ping time.
 */
using UnityEngine;

public class PingTester : MonoBehaviour {

    private float timer;
    private Ping ping;
    private string pingAddress = "8.8.8.8";

	// Update is called once per frame
	void Update () {

	    if (ping != null)
        {

            // More than 15 seconds without completion counts as no connection, and the ping is
            // dropped.
            if ((Time.time - timer) > 15.0f)
            {
                sendMensaje("SIN CONECCION " + ping.time);
                ping = null;
            }
            else if (ping.isDone)
            {
                sendMensaje("CON CONECCION " + ping.time);
                ping = null;
            }

        }	
	}

    public void setEnviarPing()
    {
        // Only one ping runs at a time; calls made while one is pending are ignored.
        if (ping == null)
        {
            Debug.Log("CHEQUEANDO PING!!!!!");
            ping = new Ping(pingAddress);
            timer = Time.time;
        }
    }

    private void sendMensaje(string st)
    {
        SendMessage("setIfConectado", st);
    }

}
