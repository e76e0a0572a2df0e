// Why a placement can or can't be shown now: eReady; its adapter is still loading it (eIsloading) or
// has another placement loaded (eIsloading_Other); its load failed (eloadFailed); or the play cap says
// no: used up (eNocap_incap), or already shown in the queue reset time (eNocap_inTime).
public enum AdResultReason
{
    eReady,
    eIsloading,
    eIsloading_Other,
    eloadFailed,
    eNocap_incap,
    eNocap_inTime
}
