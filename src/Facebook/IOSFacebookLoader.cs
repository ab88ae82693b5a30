/*
 * Supplies the iOS Facebook implementation, adding the component when none exists yet.
 */
using UnityEngine;

namespace Facebook
{
	public class IOSFacebookLoader : CompiledFacebookLoader {
		public IOSFacebookLoader() {}
	  protected override IFacebook fb { get { return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew); } }
	}
}
