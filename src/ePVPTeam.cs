/// <summary>
/// The team the PVP team screen edits: one of the three attack teams (PvPTeam, PvPTeam2, PvPTeam3) or the
/// defence team (DBattleTeam).
/// </summary>
public enum ePVPTeam
{
	PVPTeam,
	DBattleTeam
}
