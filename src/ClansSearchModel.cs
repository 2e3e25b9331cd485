/*
 * Holds the clan list from the most recent search response.
 */
using System.Collections.Generic;

public class ClansSearchModel
{
    public List<Struct.ClansBriefInfo> info = new List<Struct.ClansBriefInfo>();
}
