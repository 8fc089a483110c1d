using UnityEngine;

/// <summary>
/// Values are positional, from None 0 to TimerModule 37, then the technical and feedback
/// modules. Inserting a member mid-list renumbers every member after it.
/// </summary>
public enum ModuleType
{
    None,
    Button,
    CoveredButton,
    Wire,
    Keypad,
    Clock,
    Batteries,
    RemovablePart = 7,
    PressureMeter,
    Screws,
    KeyButton,
    ColoredButton,
    HoldButton,
    ConnectableWire,
    Chip,
    SlotMachine,
    HourGlass,
    CylinderLocks,
    Valve,
    ScrewsTwist,
    Cleaner,
    ScreenProtector,
    Animation,
    Ikea,
    Dots,
    Bioshok,
    SolderingIron,
    BlockingPanel,
    RotationModule,
    DrawingWire,
    ParkingJam,
    Numpad,
    MatchCables,
    DrawLightUp,
    ConnectAPlug,
    Cable,
    FixedPlugs,
    TimerModule,
    HealthBar,
    KillMark,
    Door,
    Switch,
    MonkeyBarsLever,
    LeverExtension,
    Feedback
}
