/*
 * Carries one user's login details as plain string properties. Login stores it as the session
 * value, and handlers receive it with each later request; a failed check returns one with the
 * error code in UserName.
 */
namespace RalsaTec
{
	public class UserInfo
	{
		private string userName;
		private string userRole;
		private string userInc;
		private string busLeCode;
		private string userArea;
		private string userOffice;
		private string userPower;
		/// <summary>
		/// Login time as DateTime.Now.ToString() text; session expiry is measured from it.
		/// </summary>
		private string lastLoginDate;

		public string UserName 
		{
			get{return userName;}
			set{userName=value;}
		}

		public string UserRole
		{
			get{return userRole;}
			set{userRole=value;}
		}

		public string UserInc 
		{
			get{return userInc;}
			set{userInc=value;}
		}

		public string BusLeCode 
		{
			get{return busLeCode;}
			set{busLeCode=value;}
		}

		public string UserArea 
		{
			get{return userArea;}
			set{userArea=value;}
		}

		public string UserOffice 
		{
			get{return userOffice;}
			set{userOffice=value;}
		}

		public string UserPower 
		{
			get{return userPower;}
			set{userPower=value;}
		}

		public string LastLoginDate 
		{
			get{return lastLoginDate;}
			set{lastLoginDate=value;}
		}
	}
}
