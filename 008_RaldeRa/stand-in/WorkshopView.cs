// Stand-in for the workshop screen (008_RaldeRa/src/WorkshopView.cs) until that file joins the build: only the
// configs and the shown state that the cash machine reads, under the screen's own names.
using UniRx;
using UnityEngine;

public class WorkshopView : MonoBehaviour
{
    [SerializeField] CALRIRO.Model.WorkshopConfig      m_config;
    [SerializeField] CALRIRO.Model.CashMachineConfig   m_cashmachineConfig;

    public BoolReactiveProperty IsShowed { get; } = new BoolReactiveProperty();

    public CALRIRO.Model.WorkshopConfig Config => m_config;
    public CALRIRO.Model.CashMachineConfig CashMachineConfig => m_cashmachineConfig;
}
