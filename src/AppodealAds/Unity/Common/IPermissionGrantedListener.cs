/*
 * Declares callbacks that receive the integer results of two permission requests.
 */
using System;

namespace AppodealAds.Unity.Common
{
	public interface IPermissionGrantedListener
	{
		void writeExternalStorageResponse(Int32 result);

		void accessCoarseLocationResponse(Int32 result);
	}
}
