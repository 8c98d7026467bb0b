/*
 * The events the mini games post from their game control to their UI.
 */
namespace Observer
{
    public enum EventID
    {
        BauCua_OnUpdateMoney,
        BauCua_OnUpDateUI,
        BauCua_OnUpdateTime,
        BauCua_OnBegin,
        BauCua_OnDisable,
        BauCua_OnDisable2,
        BauCua_OnResultDisplay,
        BauCua_OnReset,
        BauCua_OnDisplayCau,
        TranhTai_OnUpdateUI,
        TranhTai_OnStartRandom,
        TranhTai_OnEndRandom,
        TranhTai_OnPostNotice
    }
}
