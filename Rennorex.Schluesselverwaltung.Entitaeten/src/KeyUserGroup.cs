/*
 * Combines one user's id with the rights and settings of one group into a single RightsCompound
 * entry.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	public class KeyUserGroup : RightsCompound {
		public string AssignedUser { get; set; }

		public string AssignedGroup { get; set; }

		/// <summary>
		/// Both arguments are used without checks, so neither may be null. Active, MandantId,
		/// SyncId, IsAdmin and every rights property come from the group, while AssignedUser takes
		/// the user's UserId and AssignedGroup takes the group's GroupId.
		/// </summary>
		public KeyUserGroup(KeyUser user, KeyGroup group) {
			AssignedUser = user.UserId;

			Active = group.Active;
			AnlageFieldRights = group.AnlageFieldRights;
			AssignedGroup = group.GroupId;
			IsAdmin = group.IsAdmin;
			LageplanFieldRights = group.LageplanFieldRights;
			LiegenschaftFieldRights = group.LiegenschaftFieldRights;
			MandantId = group.MandantId;
			ObjektFieldRights = group.ObjektFieldRights;
			PersonFieldRights = group.PersonFieldRights;
			ProgramRights = group.ProgramRights;
			SchliessanlageFieldRights = group.SchliessanlageFieldRights;
			SchluesselbundFieldRights = group.SchluesselbundFieldRights;
			SchluesselFieldRights = group.SchluesselFieldRights;
			SchluesselgruppeFieldRights = group.SchluesselgruppeFieldRights;
			SchluesselkastenFieldRights = group.SchluesselkastenFieldRights;
			SyncId = group.SyncId;
			TuerFieldRights = group.TuerFieldRights;
			ZylinderFieldRights = group.ZylinderFieldRights;
		}
	}
}
