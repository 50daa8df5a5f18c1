/// <summary>
/// Called when the role's data has changed (RoleDataService.m_UpdateRoleData) or the hero list
/// has been refreshed (ClientData.mHeroInfoUpdate).
/// </summary>
public delegate void UpdateRoleData ();
