/// <summary>
/// Lists two AI kinds, Recond and Attacker, valued 0 and 1.
/// </summary>
public enum AItype
{	
	Recond,	
	Attacker,	
}
