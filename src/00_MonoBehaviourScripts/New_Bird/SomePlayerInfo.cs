/// <summary>
/// Holds a small subset of a player's identity. The parameterless constructor marks an empty record
/// with -1 ids and empty strings; the other constructor copies the id, name, banner, head id,
/// invite code and server name from a PlayerInfo.
/// </summary>
public class SomePlayerInfo
{

    public int player_ID;

    public string name;

    public string banner;

    public int head_Id;

    public string invite_code;

    public string server_name;

    public SomePlayerInfo()
    {
        player_ID = -1;

        name = string.Empty;

        banner = string.Empty;

        head_Id = -1;

        invite_code = string.Empty;
       
        server_name = string.Empty;
    }

    public SomePlayerInfo(PlayerDataClass.PlayerInfo player)
    {
        this.player_ID = player.player_ID;

        this.name =  player.name;

        this.banner = player.banner;

        this.head_Id = player.head_id;
        
        this.invite_code = player.invite_code;

        this.server_name = player.server_name;
    }


}
