using UnityEngine;

public class GameNetworkManager : MonoBehaviour
{
    public static bool isConnected = false;

    void Start()
    {
    }

    /// <summary>
    /// PunRPC lets Photon invoke these methods from other clients, and each one hands the message
    /// to a singleton.
    /// </summary>
    [PunRPC]
    void ClientReady()
    {
        Debug.Log("Network Ready : " + PhotonNetwork.player.ID);
        GameManager.instance.NetworkReady();
    }

    [PunRPC]
    void VehicleInfo(int type)
    {
        Debug.Log("SetEnemyType");
        GameManager.instance.SetEnemyType(type);
    }

    [PunRPC]
    void YouLose()
    {
        Debug.Log("You Lose");
        // The loss is recorded in GameManager before the local motorcycle's Dead is called.
        GameManager.instance.Lose(GameManager.LoseState.Lose);
        GameManager.instance.GetMotorcyleController().Dead();
    }

    [PunRPC]
    void CountryInfo(string countryId)
    {
        Debug.Log("CountryInfo RPC");
        // The received countryId is passed on unchanged to set the opponent's flag.
        GeoLocation.instance.SetEnemyFlag(countryId);
    }
}
