using MelonLoader;

#region Mod Info Attributes
[assembly: MelonInfo(typeof(PlaneAxeMod.PlaneAxeClass), "PlaneAxeMod", "1.0.0", "UNKOWN", null)]
[assembly: MelonGame("Endnight", "SonsOfTheForest")]
#endregion
