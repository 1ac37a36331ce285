/*
 * Declares a result that exposes a Status, and a callback that receives any Result type.
 */
namespace Com.Google.Android.Gms.Common.Api {
    public interface Result {
        Com.Google.Android.Gms.Common.Api.Status getStatus();
    }
    public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result {
        void onResult(R arg_Result_1);
    }
}
