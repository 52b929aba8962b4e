/*
 * Arena ranking data, made of a RankInfo, an award list and start and end ints, plus a reply type
 * that carries a status and a result string.
 */
using System.Collections.Generic;
public class FellowshipArenaRankInfo
{
    public RankInfo rank;
    public List<ArenaAwardInfo> award;
    public int status;
    public int start;
    public int end;
}

public class FellowshipGetArenaAwardInfo
{
    public int status;
    public string result;
}
