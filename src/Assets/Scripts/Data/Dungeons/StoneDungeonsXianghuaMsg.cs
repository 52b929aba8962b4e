/*
 * Dungeon map data made of counts, an integral, opened scene names and cave entries;
 * PVZ_dungeon_Util declares no members.
 */
using System.Collections.Generic;
public class PVZ_DungeonMapMSG:NetExcepitonData
{
    public int todaycount;
    public int integral;
    public List<WorldDungeonsCaveClass> caves;
    public List<string> open_scenes;
    public int reward;
}
public class WorldDungeonsCaveClass:NetExcepitonData
{
    public int cave_state;
    public int count;
    public int cave_id;
}
public class PVZ_dungeon_Util
{
}
