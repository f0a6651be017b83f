/*
 * Keeps an in-memory copy of graphics, physics and input ini settings for the launcher. Each
 * setting is a private string property whose name equals its ini key and whose value is the whole
 * "key=value" line. The constructor fills these properties by scanning fixed line windows of four
 * ini files in the per-user or folderRoot config folder. The presets and the public GUI properties
 * then change the values in memory, and AcceptGraphicsChanges writes them back by replacing
 * matching lines inside the same windows. GraphicSettingEnterpreter translates between stored
 * lines and labels such as Low/Medium/High/Ludicrous or On/Off. The reader finds each property by
 * reflection on the key name, so loading has to run while the properties still hold their bare key
 * names.
 */
using System;
using System.Linq;
using System.Windows;
using System.Reflection; // for reflection
using System.IO;

namespace ROTTLauncher
{
    class GraphicsSettings
    {
        #region Private properties
        private const int ProcessTimeoutDuration = 3000;

        /// <summary>
        /// Each of these private properties does two jobs. Right after construction it holds its
        /// own bare ini key, for example "Bloom", which GetInitialValues uses as the search key.
        /// After loading or editing it holds the full ini line, such as "Bloom=True", which
        /// RewriteSettings writes back. The property name must stay identical to the ini key,
        /// because GetInitialValues finds the property to fill by reflection on that exact name.
        /// </summary>
        private string TEXTUREGROUP_World { get; set; }
        private string TEXTUREGROUP_WorldNormalMap { get; set; }
        private string TEXTUREGROUP_WorldSpecular { get; set; }
        private string TEXTUREGROUP_Character { get; set; }
        private string TEXTUREGROUP_CharacterNormalMap { get; set; }
        private string TEXTUREGROUP_CharacterSpecular { get; set; }
        private string TEXTUREGROUP_Weapon { get; set; }
        private string TEXTUREGROUP_WeaponNormalMap { get; set; }
        private string TEXTUREGROUP_WeaponSpecular { get; set; }
        /// <summary>
        /// The presets and the interpreter use MaxLODSize in this group as a two-state switch
        /// rather than as the four texture tiers of the other groups: a size of 8 reads as Off and
        /// 1024 reads as On.
        /// </summary>
        private string TEXTUREGROUP_ProcBuilding_Face { get; set; }
        /// <summary>
        /// Together with the ten texture groups above, the entries from here through
        /// FractureCullDistanceScale are the 41 values that MakeGraphicsArray collects, all read
        /// from and written to ROTTSystemSettings.ini.
        /// </summary>
        private string StaticDecals { get; set; }
        private string DynamicDecals { get; set; }
        private string UnbatchedDecals { get; set; }
        private string DecalCullDistanceScale { get; set; }
        private string DynamicShadows { get; set; }
        private string LightEnvironmentShadows { get; set; }
        private string MotionBlur { get; set; }
        private string DepthOfField { get; set; }
        private string AmbientOcclusion { get; set; }
        private string Bloom { get; set; }
        private string bAllowLightShafts { get; set; }
        private string Distortion { get; set; }
        private string DropParticleDistortion { get; set; }
        private string LensFlares { get; set; }
        private string UseVsync { get; set; }
        private string AllowRadialBlur { get; set; }
        private string bAllowSeparateTranslucency { get; set; }
        /// <summary>
        /// Every preset assigns Fullscreen=True, so a windowed choice made through the GUI is
        /// replaced whenever a preset is applied afterwards.
        /// </summary>
        private string Fullscreen { get; set; }
        private string bAllowPostprocessMLAA { get; set; }
        private string bAllowHighQualityMaterials { get; set; }
        private string SkeletalMeshLODBias { get; set; }
        private string DetailMode { get; set; }
        private string MaxDrawDistanceScale { get; set; }
        private string MaxAnisotropy { get; set; }
        private string MaxShadowResolution { get; set; }
        private string MaxWholeSceneDominantShadowResolution { get; set; }
        private string ShadowTexelsPerPixel { get; set; }
        private string bAllowWholeSceneDominantShadows { get; set; }
        private string bUseConservativeShadowBounds { get; set; }
        private string bAllowFracturedDamage { get; set; }
        private string FractureCullDistanceScale { get; set; }
        private string bSmoothFrameRate { get; set; }
        /// <summary>
        /// Kept in ROTTInput.ini. None of the four presets assigns it, so only a loaded line or the
        /// GUI setter changes it.
        /// </summary>
        private string bEnableMouseSmoothing { get; set; }
        private string bDisablePhysXHardwareSupport { get; set; }

        /// <summary>
        /// Kept in ROTTGame.ini, the same file whose bLudicrousSettings line the presets rewrite
        /// directly.
        /// </summary>
        private string bPhysXEnabled { get; set; }

        /// <summary>
        /// Loaded and saved with ROTTEngine.ini. No preset assigns it, so it keeps whatever the
        /// file or the GUI gave it.
        /// </summary>
        private string bUseAsyncUPNP { get; set; }

        /// <summary>
        /// Name of the last preset requested, stored exactly as given: lower case for the presets,
        /// or "Custom" after ResetToDefaults. SaveSettings compares it with "ludicrous" to decide
        /// whether to write bLudicrousSettings again.
        /// </summary>
        public string GraphicSetting { get; private set; }

        /// <summary>
        /// Scratch buffer holding the whole text of whichever ini file was read last. Each read or
        /// rewrite replaces it, and nothing carries its contents from one call to the next.
        /// </summary>
        private string iniFileContent;

        /// <summary>
        /// Set to true when GetInitialValues finds an ini file missing. Only the constructor sets
        /// it to false, so once raised it stays raised for this instance even if a later retry
        /// reads the file.
        /// </summary>
        public bool bSettingsError;
        #endregion

        /// <summary>
        /// Resolved once, when the object is created. The read and rewrite methods use it for the
        /// launch arguments and for DebugOutput. An instance therefore has to be created after the
        /// application's main window exists and is a MainWindow; otherwise the as-cast leaves this
        /// field null.
        /// </summary>
        MainWindow myWindow = System.Windows.Application.Current.MainWindow as MainWindow;

        /// <summary>
        /// Seeds every setting with its bare key name, then loads the real lines from four ini
        /// files in turn. Each load is attempted twice, and a second failure is accepted without
        /// further action. A setting whose file is absent, or whose key lies outside its window,
        /// keeps its bare key name as its value.
        /// </summary>
        public GraphicsSettings()
        {
            // These bare names are the search keys for the loads below. GetInitialValues compares
            // the text before '=' on each ini line with them and replaces a property only when
            // that text is identical, including case and spacing.
            TEXTUREGROUP_World = "TEXTUREGROUP_World";
            TEXTUREGROUP_WorldNormalMap = "TEXTUREGROUP_WorldNormalMap";
            TEXTUREGROUP_WorldSpecular = "TEXTUREGROUP_WorldSpecular";
            TEXTUREGROUP_Character = "TEXTUREGROUP_Character";
            TEXTUREGROUP_CharacterNormalMap = "TEXTUREGROUP_CharacterNormalMap";
            TEXTUREGROUP_CharacterSpecular = "TEXTUREGROUP_CharacterSpecular";
            TEXTUREGROUP_Weapon = "TEXTUREGROUP_Weapon";
            TEXTUREGROUP_WeaponNormalMap = "TEXTUREGROUP_WeaponNormalMap";
            TEXTUREGROUP_WeaponSpecular = "TEXTUREGROUP_WeaponSpecular";
            TEXTUREGROUP_ProcBuilding_Face = "TEXTUREGROUP_ProcBuilding_Face";
            StaticDecals = "StaticDecals";
            DynamicDecals = "DynamicDecals";
            UnbatchedDecals = "UnbatchedDecals";
            DecalCullDistanceScale = "DecalCullDistanceScale";
            DynamicShadows = "DynamicShadows";
            LightEnvironmentShadows = "LightEnvironmentShadows";
            MotionBlur = "MotionBlur";
            DepthOfField = "DepthOfField";
            AmbientOcclusion = "AmbientOcclusion";
            Bloom = "Bloom";
            bAllowLightShafts = "bAllowLightShafts";
            Distortion = "Distortion";
            DropParticleDistortion = "DropParticleDistortion";
            LensFlares = "LensFlares";
            UseVsync = "UseVsync";
            AllowRadialBlur = "AllowRadialBlur";
            bAllowSeparateTranslucency = "bAllowSeparateTranslucency";
            Fullscreen = "Fullscreen";
            bAllowPostprocessMLAA = "bAllowPostprocessMLAA";
            bAllowHighQualityMaterials = "bAllowHighQualityMaterials";
            SkeletalMeshLODBias = "SkeletalMeshLODBias";
            DetailMode = "DetailMode";
            MaxDrawDistanceScale = "MaxDrawDistanceScale";
            MaxAnisotropy = "MaxAnisotropy";
            MaxShadowResolution = "MaxShadowResolution";
            MaxWholeSceneDominantShadowResolution = "MaxWholeSceneDominantShadowResolution";
            ShadowTexelsPerPixel = "ShadowTexelsPerPixel";
            bAllowWholeSceneDominantShadows = "bAllowWholeSceneDominantShadows";
            bUseConservativeShadowBounds = "bUseConservativeShadowBounds";
            bAllowFracturedDamage = "bAllowFracturedDamage";
            FractureCullDistanceScale = "FractureCullDistanceScale";
            bSmoothFrameRate = "bSmoothFrameRate";
            bDisablePhysXHardwareSupport = "bDisablePhysXHardwareSupport";
            bUseAsyncUPNP = "bUseAsyncUPNP";
            bEnableMouseSmoothing = "bEnableMouseSmoothing";
            bPhysXEnabled = "bPhysXEnabled";

            // Starts clear; any of the loads below can raise it when its file is missing.
            bSettingsError = false;

            // MakeGraphicsArray takes a snapshot of the 41 current values, which are still bare
            // keys at this point. The array keeps those strings even after the scan overwrites the
            // properties, so the same array also serves for the retry.
            string[] myEngineConfigProperties = MakeGraphicsArray();
            if (!GetInitialValues("ROTTSystemSettings.ini", myEngineConfigProperties, 0, 200))
            {
                // GetInitialValues returns false only when the file does not exist, and it never
                // creates one. This second call reads the same path again, so it succeeds only if
                // the file has appeared in the meantime.
                GetInitialValues("ROTTSystemSettings.ini", myEngineConfigProperties, 0, 200); // try again
            }

            // Built after the first load, but none of these three keys were in the graphics array,
            // so they still hold their bare names and can serve as search keys.
            string[] myEditorConfigProperties = new string[] { bSmoothFrameRate, bDisablePhysXHardwareSupport, bUseAsyncUPNP };
            if(!GetInitialValues("ROTTEngine.ini", myEditorConfigProperties, 160, 2000) )
            {
                // Same path and window as the first attempt; a failure here is not reported beyond
                // bSettingsError.
                GetInitialValues("ROTTEngine.ini", myEditorConfigProperties, 160, 2000); // try again
            }

            // A one-entry array, because ROTTGame.ini supplies only this setting to the in-memory
            // copy.
            string[] myPhysXConfigProperties = new string[] { bPhysXEnabled };
            if (!GetInitialValues("ROTTGame.ini", myPhysXConfigProperties, 150, 280))
            {
                GetInitialValues("ROTTGame.ini", myPhysXConfigProperties, 150, 280); // try again
            }

            // A one-entry array for the single input setting.
            string[] myInputConfigProperties = new string[] { bEnableMouseSmoothing };
            if (!GetInitialValues("ROTTInput.ini", myInputConfigProperties, 0, 230))
            {
                GetInitialValues("ROTTInput.ini", myInputConfigProperties, 0, 230); // try again
            }
        }

        /// <summary>
        /// Records the requested preset name and applies the matching preset to the in-memory
        /// values. Matching is exact and case-sensitive: "low", "medium", "high" and "ludicrous"
        /// apply presets, while "Low" or any other string is stored but changes nothing else. Null
        /// or empty input is also stored and skips the switch entirely.
        /// </summary>
        public void SetGraphichSetting(string desiredSetting)
        {
            // Stored before the name is checked, so SaveSettings later sees the same string,
            // including unrecognised ones.
            GraphicSetting = desiredSetting;
            if (!string.IsNullOrEmpty(GraphicSetting))
            {
                // Each preset method both changes the in-memory lines and immediately rewrites
                // bLudicrousSettings in ROTTGame.ini, so this call already touches the disk.
                switch (GraphicSetting)
                {
                    case "low":
                        SetLowGraphics();
                        break;
                    case "medium":
                        SetMediumGraphics();
                        break;
                    case "high":
                        SetHighGraphics();
                        break;
                    case "ludicrous":
                        SetLudicrousGraphics();
                        break;
                    case "Custom":
                        // this does nothing.
                        break;
                    // Unknown names arrive here; the properties keep their present values, just as
                    // for "Custom".
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the same value as the GraphicSetting property, which is null until a preset name
        /// or ResetToDefaults has set it.
        /// </summary>
        public string getGraphicSetting()
        {
            return this.GraphicSetting;
        }

        /// <summary>
        /// Overwrites the in-memory lines with the lowest tier: 256 maximum texture LOD, decals and
        /// post effects mostly off, 256 shadow maps. These values reach the system, engine and game
        /// files only when AcceptGraphicsChanges runs, but the bLudicrousSettings line in
        /// ROTTGame.ini is rewritten immediately at the end of this method.
        /// </summary>
        public void SetLowGraphics()
        {
            // Graphics values
            TEXTUREGROUP_World = "TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            // Each texture line carries its own key before '=', because RewriteSettings uses the
            // text before '=' both to find the file line and as the replacement's key.
            TEXTUREGROUP_WorldNormalMap = "TEXTUREGROUP_WorldNormalMap=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WorldSpecular = "TEXTUREGROUP_WorldSpecular=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_Character = "TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_CharacterNormalMap = "TEXTUREGROUP_CharacterNormalMap=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_CharacterSpecular = "TEXTUREGROUP_CharacterSpecular=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_Weapon = "TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WeaponNormalMap = "TEXTUREGROUP_WeaponNormalMap=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WeaponSpecular = "TEXTUREGROUP_WeaponSpecular=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            // Building faces get MaxLODSize=8, which the interpreter reports as Off.
            TEXTUREGROUP_ProcBuilding_Face = "TEXTUREGROUP_ProcBuilding_Face=(MinLODSize=1,MaxLODSize=8,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            StaticDecals = "StaticDecals=False";
            DynamicDecals = "DynamicDecals=False";
            UnbatchedDecals = "UnbatchedDecals=True";
            // 0.4 is the value the interpreter labels Low for decal culling; changing it here
            // without changing the interpreter would make the GUI show Medium.
            DecalCullDistanceScale = "DecalCullDistanceScale=0.4";
            DynamicShadows = "DynamicShadows=False";
            LightEnvironmentShadows = "LightEnvironmentShadows=False";
            MotionBlur = "MotionBlur=False";
            DepthOfField = "DepthOfField=False";
            AmbientOcclusion = "AmbientOcclusion=False";
            Bloom = "Bloom=False";
            bAllowLightShafts = "bAllowLightShafts=False";
            Distortion = "Distortion=False";
            DropParticleDistortion = "DropParticleDistortion=False";
            LensFlares = "LensFlares=False";
            UseVsync = "UseVsync=False";
            AllowRadialBlur = "AllowRadialBlur=False";
            bAllowSeparateTranslucency = "bAllowSeparateTranslucency=False";
            Fullscreen = "Fullscreen=True";
            bAllowPostprocessMLAA = "bAllowPostprocessMLAA=False";
            bAllowHighQualityMaterials = "bAllowHighQualityMaterials=False";
            // SkeletalMeshLODBias=1 reads as Off in the interpreter; the high and ludicrous
            // presets use 0, which reads as On.
            SkeletalMeshLODBias = "SkeletalMeshLODBias=1";
            DetailMode = "DetailMode=0";
            MaxDrawDistanceScale = "MaxDrawDistanceScale=0.8";
            MaxAnisotropy = "MaxAnisotropy=1";
            // Shadow resolutions in the presets step 256, 512, 2048, 4096; the interpreter
            // recognises exactly these four.
            MaxShadowResolution = "MaxShadowResolution=256";
            MaxWholeSceneDominantShadowResolution = "MaxWholeSceneDominantShadowResolution=256";
            ShadowTexelsPerPixel = "ShadowTexelsPerPixel=0.5";
            bAllowWholeSceneDominantShadows = "bAllowWholeSceneDominantShadows=True";
            bUseConservativeShadowBounds = "bUseConservativeShadowBounds=True";
            bAllowFracturedDamage = "bAllowFracturedDamage=True";
            FractureCullDistanceScale = "FractureCullDistanceScale=0.25";
            // These three keys belong to ROTTEngine.ini and ROTTGame.ini rather than the system
            // settings file. Every preset gives them the same values, so applying any preset sets
            // frame smoothing to False, hardware support to disabled and bPhysXEnabled to False.
            bSmoothFrameRate = "bSmoothFrameRate=False";
            bDisablePhysXHardwareSupport = "bDisablePhysXHardwareSupport=True";
            bPhysXEnabled = "bPhysXEnabled=False";

            // Only this one entry is written straight away. Each entry must contain '=', because
            // RewriteSettings takes the key from the text before it.
            string[] myGraphicsPropertiesList = new string[] 
            { 
                "bLudicrousSettings=False"
            };

            // The boolean result is discarded. There is no try/catch here, so an exception from
            // the rewrite, such as a failing copy of a missing source file, reaches the caller of
            // the preset.
            RewriteSettings("ROTTGame.ini", myGraphicsPropertiesList, 210, 280);
        }

        /// <summary>
        /// Same shape as the low preset one step up: 512 textures, static decals on, DetailMode=1,
        /// anisotropy 2 and 512 shadow maps. Building faces stay at MaxLODSize=8, and
        /// bLudicrousSettings is rewritten to False at once.
        /// </summary>
        public void SetMediumGraphics()
        {
            // Graphics values
            TEXTUREGROUP_World = "TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WorldNormalMap = "TEXTUREGROUP_WorldNormalMap=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WorldSpecular = "TEXTUREGROUP_WorldSpecular=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_Character = "TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_CharacterNormalMap = "TEXTUREGROUP_CharacterNormalMap=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_CharacterSpecular = "TEXTUREGROUP_CharacterSpecular=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_Weapon = "TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WeaponNormalMap = "TEXTUREGROUP_WeaponNormalMap=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WeaponSpecular = "TEXTUREGROUP_WeaponSpecular=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            // Still 8 at this tier, so building faces read as Off for both low and medium.
            TEXTUREGROUP_ProcBuilding_Face = "TEXTUREGROUP_ProcBuilding_Face=(MinLODSize=1,MaxLODSize=8,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            StaticDecals = "StaticDecals=True";
            DynamicDecals = "DynamicDecals=False";
            UnbatchedDecals = "UnbatchedDecals=True";
            // 0.5 maps to the Medium label in the interpreter.
            DecalCullDistanceScale = "DecalCullDistanceScale=0.5";
            DynamicShadows = "DynamicShadows=False";
            LightEnvironmentShadows = "LightEnvironmentShadows=False";
            MotionBlur = "MotionBlur=False";
            DepthOfField = "DepthOfField=False";
            AmbientOcclusion = "AmbientOcclusion=False";
            Bloom = "Bloom=False";
            bAllowLightShafts = "bAllowLightShafts=False";
            Distortion = "Distortion=False";
            DropParticleDistortion = "DropParticleDistortion=False";
            LensFlares = "LensFlares=False";
            UseVsync = "UseVsync=False";
            AllowRadialBlur = "AllowRadialBlur=False";
            bAllowSeparateTranslucency = "bAllowSeparateTranslucency=False";
            Fullscreen = "Fullscreen=True";
            bAllowPostprocessMLAA = "bAllowPostprocessMLAA=False";
            bAllowHighQualityMaterials = "bAllowHighQualityMaterials=False";
            SkeletalMeshLODBias = "SkeletalMeshLODBias=1";
            // DetailMode=1 is the value the interpreter labels Medium.
            DetailMode = "DetailMode=1";
            // 0.9 sits between the low preset's 0.8 and the high preset's 1.0.
            MaxDrawDistanceScale = "MaxDrawDistanceScale=0.9";
            MaxAnisotropy = "MaxAnisotropy=2";
            MaxShadowResolution = "MaxShadowResolution=512";
            MaxWholeSceneDominantShadowResolution = "MaxWholeSceneDominantShadowResolution=512";
            ShadowTexelsPerPixel = "ShadowTexelsPerPixel=0.9";
            bAllowWholeSceneDominantShadows = "bAllowWholeSceneDominantShadows=True";
            bUseConservativeShadowBounds = "bUseConservativeShadowBounds=True";
            bAllowFracturedDamage = "bAllowFracturedDamage=True";
            FractureCullDistanceScale = "FractureCullDistanceScale=0.5";
            bSmoothFrameRate = "bSmoothFrameRate=False";
            bDisablePhysXHardwareSupport = "bDisablePhysXHardwareSupport=True";
            bPhysXEnabled = "bPhysXEnabled=False";

            string[] myGraphicsPropertiesList = new string[] 
            { 
                "bLudicrousSettings=False"
            };

            RewriteSettings("ROTTGame.ini", myGraphicsPropertiesList, 210, 280);
        }

        /// <summary>
        /// Raises textures to 1024 and turns on dynamic shadows, motion blur, depth of field,
        /// bloom, light shafts, lens flares, radial blur and MLAA, with 2048 shadow maps. Ambient
        /// occlusion and both distortion keys stay off; they are enabled only by the ludicrous
        /// preset.
        /// </summary>
        public void SetHighGraphics()
        {
            // Graphics values
            TEXTUREGROUP_World = "TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WorldNormalMap = "TEXTUREGROUP_WorldNormalMap=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WorldSpecular = "TEXTUREGROUP_WorldSpecular=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_Character = "TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_CharacterNormalMap = "TEXTUREGROUP_CharacterNormalMap=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_CharacterSpecular = "TEXTUREGROUP_CharacterSpecular=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_Weapon = "TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WeaponNormalMap = "TEXTUREGROUP_WeaponNormalMap=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WeaponSpecular = "TEXTUREGROUP_WeaponSpecular=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            // 1024 switches building faces to the state the interpreter calls On.
            TEXTUREGROUP_ProcBuilding_Face = "TEXTUREGROUP_ProcBuilding_Face=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            StaticDecals = "StaticDecals=True";
            DynamicDecals = "DynamicDecals=True";
            UnbatchedDecals = "UnbatchedDecals=True";
            // 0.8 is the High tier for decal culling.
            DecalCullDistanceScale = "DecalCullDistanceScale=0.8";
            DynamicShadows = "DynamicShadows=True";
            LightEnvironmentShadows = "LightEnvironmentShadows=True";
            MotionBlur = "MotionBlur=True";
            DepthOfField = "DepthOfField=True";
            AmbientOcclusion = "AmbientOcclusion=False";
            Bloom = "Bloom=True";
            bAllowLightShafts = "bAllowLightShafts=True";
            Distortion = "Distortion=False";
            DropParticleDistortion = "DropParticleDistortion=False";
            LensFlares = "LensFlares=True";
            UseVsync = "UseVsync=False";
            AllowRadialBlur = "AllowRadialBlur=True";
            bAllowSeparateTranslucency = "bAllowSeparateTranslucency=False";
            Fullscreen = "Fullscreen=True";
            bAllowPostprocessMLAA = "bAllowPostprocessMLAA=True";
            bAllowHighQualityMaterials = "bAllowHighQualityMaterials=True";
            SkeletalMeshLODBias = "SkeletalMeshLODBias=0";
            DetailMode = "DetailMode=2";
            // Written as "1.0" rather than "1"; the interpreter compares text, so only this exact
            // form reads back as High.
            MaxDrawDistanceScale = "MaxDrawDistanceScale=1.0";
            MaxAnisotropy = "MaxAnisotropy=8";
            MaxShadowResolution = "MaxShadowResolution=2048";
            MaxWholeSceneDominantShadowResolution = "MaxWholeSceneDominantShadowResolution=2048";
            ShadowTexelsPerPixel = "ShadowTexelsPerPixel=2.0";
            bAllowWholeSceneDominantShadows = "bAllowWholeSceneDominantShadows=True";
            // Conservative shadow bounds are on for low and medium and off for high and ludicrous.
            bUseConservativeShadowBounds = "bUseConservativeShadowBounds=False";
            bAllowFracturedDamage = "bAllowFracturedDamage=True";
            FractureCullDistanceScale = "FractureCullDistanceScale=1.0";
            bSmoothFrameRate = "bSmoothFrameRate=False";
            bDisablePhysXHardwareSupport = "bDisablePhysXHardwareSupport=True";
            bPhysXEnabled = "bPhysXEnabled=False";

            string[] myGraphicsPropertiesList = new string[] 
            { 
                "bLudicrousSettings=False"
            };

            // bLudicrousSettings is still written as False for this tier.
            RewriteSettings("ROTTGame.ini", myGraphicsPropertiesList, 210, 280);
        }

        /// <summary>
        /// Top tier: 2048 textures while building faces stay at 1024, every listed effect enabled
        /// except Vsync and separate translucency, 4096 shadow maps and a draw-distance scale above
        /// 1. It is the only preset that writes bLudicrousSettings=True.
        /// </summary>
        public void SetLudicrousGraphics()
        {
            // Graphics values
            TEXTUREGROUP_World = "TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WorldNormalMap = "TEXTUREGROUP_WorldNormalMap=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WorldSpecular = "TEXTUREGROUP_WorldSpecular=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_Character = "TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_CharacterNormalMap = "TEXTUREGROUP_CharacterNormalMap=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_CharacterSpecular = "TEXTUREGROUP_CharacterSpecular=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_Weapon = "TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WeaponNormalMap = "TEXTUREGROUP_WeaponNormalMap=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            TEXTUREGROUP_WeaponSpecular = "TEXTUREGROUP_WeaponSpecular=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            // Building faces use 1024 here as in the high preset, not 2048, because the
            // interpreter reads only 1024 as On.
            TEXTUREGROUP_ProcBuilding_Face = "TEXTUREGROUP_ProcBuilding_Face=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
            StaticDecals = "StaticDecals=True";
            DynamicDecals = "DynamicDecals=True";
            UnbatchedDecals = "UnbatchedDecals=True";
            DecalCullDistanceScale = "DecalCullDistanceScale=1.0";
            DynamicShadows = "DynamicShadows=True";
            LightEnvironmentShadows = "LightEnvironmentShadows=True";
            MotionBlur = "MotionBlur=True";
            DepthOfField = "DepthOfField=True";
            AmbientOcclusion = "AmbientOcclusion=True";
            Bloom = "Bloom=True";
            bAllowLightShafts = "bAllowLightShafts=True";
            Distortion = "Distortion=True";
            DropParticleDistortion = "DropParticleDistortion=True";
            LensFlares = "LensFlares=True";
            UseVsync = "UseVsync=False";
            AllowRadialBlur = "AllowRadialBlur=True";
            bAllowSeparateTranslucency = "bAllowSeparateTranslucency=False";
            Fullscreen = "Fullscreen=True";
            bAllowPostprocessMLAA = "bAllowPostprocessMLAA=True";
            bAllowHighQualityMaterials = "bAllowHighQualityMaterials=True";
            SkeletalMeshLODBias = "SkeletalMeshLODBias=0";
            // DetailMode jumps from 2 to 4 for this tier. The interpreter maps only 0, 1, 2 and 4,
            // so any other number reads back as Medium.
            DetailMode = "DetailMode=4";
            // 1.2 here and 2.0 for fracture culling are the only scales above 1.0 among the
            // presets.
            MaxDrawDistanceScale = "MaxDrawDistanceScale=1.2";
            MaxAnisotropy = "MaxAnisotropy=16";
            MaxShadowResolution = "MaxShadowResolution=4096";
            MaxWholeSceneDominantShadowResolution = "MaxWholeSceneDominantShadowResolution=4096";
            ShadowTexelsPerPixel = "ShadowTexelsPerPixel=4.0";
            bAllowWholeSceneDominantShadows = "bAllowWholeSceneDominantShadows=True";
            bUseConservativeShadowBounds = "bUseConservativeShadowBounds=False";
            bAllowFracturedDamage = "bAllowFracturedDamage=True";
            FractureCullDistanceScale = "FractureCullDistanceScale=2.0";
            bSmoothFrameRate = "bSmoothFrameRate=False";
            bDisablePhysXHardwareSupport = "bDisablePhysXHardwareSupport=True";
            bPhysXEnabled = "bPhysXEnabled=False";

            string[] myGraphicsPropertiesList = new string[] 
            { 
                "bLudicrousSettings=True"
            };

            RewriteSettings("ROTTGame.ini", myGraphicsPropertiesList, 210, 280);
        }

        /// <summary>
        /// Public entry point for persisting the in-memory values; it returns exactly what
        /// SaveSettings returns, and any exception from the file work passes through.
        /// </summary>
        public bool AcceptGraphicsChanges()
        {
            if (SaveSettings())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the values back to four ini files in a fixed order and stops at the first false
        /// result. Files handled before a failure stay rewritten, so a false result can leave the
        /// set partly updated. Each step only replaces existing lines whose key matches inside the
        /// window; a key absent from its window is not added.
        /// </summary>
        private bool SaveSettings()
        {
            // At this point the array holds full "key=value" lines, which RewriteSettings uses
            // both to find the matching key and as the replacement text.
            string[] myEngineConfigProperties = MakeGraphicsArray();
            // False comes back only when the file is still missing after RewriteSettings tried to
            // copy it from the Binaries\Config folder under folderRoot.
            if (!RewriteSettings("ROTTSystemSettings.ini", myEngineConfigProperties, 0, 200))
            {
                return false;
            }

            // Built from the current property values, so whatever the presets or GUI setters
            // stored is what gets written.
            string[] myEditorConfigProperties = new string[] { bSmoothFrameRate, bDisablePhysXHardwareSupport, bUseAsyncUPNP };
            // Same 160 to 2000 window as the load in the constructor.
            if (!RewriteSettings("ROTTEngine.ini", myEditorConfigProperties, 160, 2000))
            {
                return false;
            }

            // A one-entry array; bLudicrousSettings is handled separately below.
            string[] myPhysXConfigProperties = new string[] { bPhysXEnabled };
            if (!RewriteSettings("ROTTGame.ini", myPhysXConfigProperties, 210, 280))
            {
                return false;
            }

            // Input file step, same window as the load.
            string[] myInputConfigProperties = new string[] { bEnableMouseSmoothing };
            if (!RewriteSettings("ROTTInput.ini", myInputConfigProperties, 0, 230))
            {
                return false;
            }

            // Exact, case-sensitive comparison. For the other tiers the preset's own rewrite
            // already stored bLudicrousSettings=False, so only this case writes the key again.
            if (GraphicSetting == "ludicrous")
            {
                string[] myGraphicsPropertiesList = new string[] 
                { 
                        "bLudicrousSettings=True"
                };

                if (!RewriteSettings("ROTTGame.ini", myGraphicsPropertiesList, 215, 230))
                {
                    return false;
                }
            }

            // True once all four files, and the ludicrous line when needed, have been rewritten.
            return true;
        }

        /// <summary>
        /// The purpose of this function is to READ values from specificed .ini file             
        /// </summary>
        /// <param name="iniFileName">The .ini file to read from the config folder.</param>
        /// <param name="graphicsArray">The settings array to compare with</param>
        /// <returns> True or false based on whether it this function was able to load the .ini settings</returns>
        public bool GetInitialValues(string iniFileName, string[] graphicsArray, int min_lines_rewrite = 0, int max_lines_rewrite = 5000)
        {
            // Holds the line being examined; the loop ends when ReadLine returns null at the end
            // of the text.
            string str = null;
            int lineCounter = 0;

            // Per-user config folder under the Personal special folder; its trailing backslash
            // lets the file name be appended directly.
            String myGameFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\My Games\Rise Of The Triad\ROTTGame\Config\";
            String my_iniFilePath;
            // When the launch arguments contain "SVN", the file is taken from the config folder
            // under MainWindow.folderRoot instead of the per-user folder.
            if (myWindow.arguments.Contains("SVN"))
            {
                my_iniFilePath = MainWindow.folderRoot + @"\ROTTGame\Config\" + iniFileName; // Path for QA
            }
            else
            {
                my_iniFilePath = myGameFolder + iniFileName; // Path for USERS
            }

            // Reading the whole file into memory first lets the scan run over a StringReader
            // without holding the file open.
            if (System.IO.File.Exists(my_iniFilePath))
            {
                iniFileContent = System.IO.File.ReadAllText(my_iniFilePath);
            }
            else
            {
                // Unlike RewriteSettings, this method does not copy a default file into place; it
                // raises the error flag and returns false with every property unchanged.
                bSettingsError = true;
                Console.WriteLine("Error occurred while copying over the source ini");
                return false;
            }

            // Writes a diagnostic message through the main window before scanning.
            myWindow.DebugOutput("Attempted to find " + iniFileName + " at:" + MainWindow.folderRoot + @"\ROTTGame\Config\" + iniFileName);

            // StringReader.ReadLine accepts CR, LF or CRLF as a line end, so the line count does
            // not depend on the file's line-ending style.
            StringReader str_reader = new StringReader(iniFileContent);


            // There is no catch block: any exception in the loop propagates after the finally
            // block has disposed the reader.
            try
            {

                while ((str = str_reader.ReadLine()) != null)
                {
                    // Counted before the window test so that every line, examined or not, advances
                    // the count.
                    lineCounter++;
                    // Lines outside the window are skipped without inspection.
                    if (lineCounter >= min_lines_rewrite && lineCounter <= max_lines_rewrite)
                    {
                        // Each search key is compared with the same line; the first equal key wins
                        // and the loop breaks, since one line holds only one key.
                        foreach (string config_key in graphicsArray)
                        {
                            // The key is everything before the first '='. Lines without '=', such
                            // as section headers or blank lines, never match. With "Bloom=True"
                            // the key is "Bloom"; with "Bloom = True" it would be "Bloom " and
                            // would not match.
                            int equalPos = str.IndexOf("=");

                            if (equalPos != -1)  // this is the line with a key
                            {
                                // Computed inside the loop, so the same line is split once per
                                // search key; the result is the same on each pass.
                                string key = str.Substring(0, equalPos);
                                // Ordinal, case-sensitive equality. Because every line in the
                                // window is checked, a key that appears twice ends up with the
                                // later line's value.
                                if (key == config_key)
                                {
                                    // Looks up the private instance property whose name equals the
                                    // key, which is why each property must be named exactly like
                                    // its ini key.
                                    PropertyInfo myPropInfo = this.GetType().GetProperty(config_key, BindingFlags.NonPublic | BindingFlags.Instance);
                                    // The property receives the entire line as read, not just the
                                    // value, for example "MaxAnisotropy=8"; the interpreter and
                                    // the writer both expect that form.
                                    myPropInfo.SetValue(this, str, null);
                                    // Stops trying the remaining keys against this line; scanning
                                    // continues with the next line.
                                    break;
                                }
                            }
                        }
                    }
                }

                Console.WriteLine("All done");
                // True means the file was found and scanned, not that any key was found; keys
                // absent from the window keep their previous values.
                return true;
            }
            finally
            {
                // Disposes the reader whether the scan finished or threw.
                if (str_reader != null)
                {
                    str_reader.Dispose();
                }
            }
        }

        /// <summary>
        /// The purpose of this function is to WRITE values to specificed .ini file             
        /// </summary>
        /// <param name="iniFileName">The .ini file to write to the config folder.</param>
        /// <param name="graphicsArray">The settings array to write in</param>
        /// <returns> True or false based on whether it this function was able to save the .ini settings</returns>
        private bool RewriteSettings(string iniFileName, string[] graphicsArray, int min_lines_rewrite = 0, int max_lines_rewrite = 5000)
        {
            // Current line; it may be swapped for a replacement entry before being written out.
            string str = null;
            // Counted from 1 with inclusive bounds, as in GetInitialValues, so the same window
            // values select the same lines.
            int lineCounter = 0;

            // Same per-user folder as in GetInitialValues; it is also the folder created below
            // when a copy is needed.
            String myGameFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\My Games\Rise Of The Triad\ROTTGame\Config\";
            String my_iniFilePath;
            // Chooses between the folderRoot config folder and the per-user one with the same
            // "SVN" test as the reader, so reads and writes go to the same file.
            if (myWindow.arguments.Contains("SVN"))
            {
                my_iniFilePath = MainWindow.folderRoot + @"\ROTTGame\Config\" + iniFileName; // Path for QA
            }
            else
            {
                my_iniFilePath = myGameFolder + iniFileName; // Path for USERS
            }

            // A missing target file is recreated by copying the shipped default from
            // folderRoot\Binaries\Config, so the rewrite always works on a complete file.
            if (!System.IO.File.Exists(my_iniFilePath))
            {
                
                Console.WriteLine("File was not found!");
                // Creates the per-user folder regardless of which target path was chosen above.
                if (!Directory.Exists(myGameFolder))
                {
                    Directory.CreateDirectory(myGameFolder);
                }
                // The default copy has the same file name as the target, only in the
                // Binaries\Config folder.
                string source_iniFilePath = MainWindow.folderRoot + @"\Binaries\Config\" + iniFileName;
                // File.Copy without an overwrite flag; the target was just found missing. If the
                // source file does not exist, the copy throws and nothing here catches it.
                File.Copy(source_iniFilePath, my_iniFilePath);
                
                
            }

            // Checked again so that false is returned if no file exists after the copy step.
            if (System.IO.File.Exists(my_iniFilePath))
            {
                iniFileContent = System.IO.File.ReadAllText(my_iniFilePath);
            }
            else
            {
                // The only path that returns false from this method.
                Console.WriteLine("Error occurred while copying over the source ini");
                return false;
            }

            myWindow.DebugOutput("Attempted to find " + iniFileName + " at:" + MainWindow.folderRoot + @"\ROTTGame\Config\" + iniFileName);
            // Reads from the in-memory copy. This matters because the StreamWriter below truncates
            // the file on disk.
            StringReader str_reader = new StringReader(iniFileContent);

            // Declared outside the inner try so that the finally block can dispose it.
            StreamWriter SW;

            try
            {

                // Opening the writer on the same path empties the file immediately; this works
                // only because the full text was already read into iniFileContent. If the process
                // stops partway, the file holds only the lines written so far. The writer uses
                // StreamWriter's default UTF-8 encoding, whatever encoding the file had before.
                SW = new StreamWriter(my_iniFilePath);

                try
                {
                    // Every input line is written back, inside or outside the window, so the file
                    // keeps its order and line count; only matching lines change.
                    while ((str = str_reader.ReadLine()) != null)
                    {
                        // Incremented before the window test, as in the reader, so both methods
                        // count lines the same way.
                        lineCounter++;
                        if (lineCounter >= min_lines_rewrite && lineCounter <= max_lines_rewrite)
                        {
                            // Each replacement entry is tried against the current line until one
                            // matches.
                            foreach (string config_graphicSetting in graphicsArray)
                            {
                                // An entry is usable only if it contains '='; the key is its text
                                // before that sign.
                                int equal = config_graphicSetting.IndexOf("=");
                                if (equal == -1)
                                {
                                    // An entry without '=' ends the search for this line, so
                                    // entries after it in the array are not tried against this
                                    // line.
                                    break;
                                }
                                // For "DetailMode=2" this gives "DetailMode".
                                string config_graphicSetting_key = config_graphicSetting.Substring(0, equal);

                                // Key of the file line, found the same way as in GetInitialValues,
                                // so spaces around '=' in the file prevent a match.
                                int equalPos = str.IndexOf("=");
                                if (equalPos != -1)  // this is the line with a key
                                {
                                    string key = str.Substring(0, equalPos);
                                    // Exact, case-sensitive comparison. All matching lines in the
                                    // window are replaced, so a key that appears twice is
                                    // rewritten twice.
                                    if (key == config_graphicSetting_key)
                                    {

                                        // The whole line becomes the new "key=value" text.
                                        // Anything after the value on the old line is dropped.
                                        str = config_graphicSetting;
                                        break;
                                    }
                                }
                            }

                            // Written whether it was replaced or not.
                            SW.WriteLine(str);
                        }
                        else
                        {
                            // Lines outside the window are copied unchanged.
                            SW.WriteLine(str);
                        }
                    }


                    if (lineCounter == 0 && !System.IO.File.Exists(my_iniFilePath))
                    {
                        //This file is empty and we are likely on the first time using this

                        Console.WriteLine("File was not found!");
                        if (!Directory.Exists(myGameFolder))
                        {
                            Directory.CreateDirectory(myGameFolder);
                        }
                        string source_iniFilePath = MainWindow.folderRoot + @"\Binaries\Config\" + iniFileName;
                        File.Copy(source_iniFilePath, my_iniFilePath);

                    }

                    // Close flushes the buffered text to disk; the Dispose in the finally block
                    // then has nothing left to do, but it still closes the writer if the loop
                    // throws.
                    SW.Close();

                    Console.WriteLine("All done");
                    // True once the whole file has been written, whether or not any key matched.
                    return true;

                }
                finally
                {
                    // SW is assigned before this inner try, so Dispose runs on every path out of
                    // the loop.
                    if(SW != null)
                    {
                        SW.Dispose();
                    }
                }
            }
            finally
            {
                // Disposes the reader after the writer's finally block has run.
                if (str_reader != null)
                {
                    str_reader.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds the array of the current engine graphics settings             
        /// </summary>
        /// <returns> The array of properties that represent the current graphics settings</returns>
        private string[] MakeGraphicsArray()
        {
            // Snapshot of the 41 system-settings values in a fixed order. At construction the
            // entries are bare keys used for searching; after loading or editing they are full
            // lines used as replacements. Keys from the engine, game and input files are not
            // included; their callers build short arrays of their own.
            string[] myGraphicsPropertiesList = new string[] 
            { 
                this.TEXTUREGROUP_World, 
                this.TEXTUREGROUP_WorldNormalMap, 
                this.TEXTUREGROUP_WorldSpecular, 
                this.TEXTUREGROUP_Character, 
                this.TEXTUREGROUP_CharacterNormalMap, 
                this.TEXTUREGROUP_CharacterSpecular, 
                this.TEXTUREGROUP_Weapon, 
                this.TEXTUREGROUP_WeaponNormalMap, 
                this.TEXTUREGROUP_WeaponSpecular, 
                this.TEXTUREGROUP_ProcBuilding_Face, 
                this.StaticDecals, 
                this.DynamicDecals, 
                this.UnbatchedDecals, 
                this.DecalCullDistanceScale, 
                this.DynamicShadows, 
                this.LightEnvironmentShadows, 
                this.MotionBlur, 
                this.DepthOfField, 
                this.AmbientOcclusion, 
                this.Bloom, 
                this.bAllowLightShafts, 
                this.Distortion, 
                this.DropParticleDistortion, 
                this.LensFlares, 
                this.UseVsync, 
                this.AllowRadialBlur, 
                this.bAllowSeparateTranslucency, 
                this.Fullscreen, 
                this.bAllowPostprocessMLAA, 
                this.bAllowHighQualityMaterials, 
                this.SkeletalMeshLODBias, 
                this.DetailMode, 
                this.MaxDrawDistanceScale, 
                this.MaxAnisotropy, 
                this.MaxShadowResolution, 
                this.MaxWholeSceneDominantShadowResolution, 
                this.ShadowTexelsPerPixel, 
                this.bAllowWholeSceneDominantShadows, 
                this.bUseConservativeShadowBounds, 
                this.bAllowFracturedDamage,
                this.FractureCullDistanceScale 
            };

            // A new array is built on each call, so changing it does not touch the properties.
            return myGraphicsPropertiesList;
        }

        /// <summary>
        /// Restores the shipped defaults by copying every file from folderRoot\Binaries\Config over
        /// the per-user config folder, independent of the "SVN" argument. The in-memory properties
        /// are not reloaded, so a later AcceptGraphicsChanges writes the in-memory values back over
        /// the copied defaults.
        /// </summary>
        public bool ResetToDefaults()
        {
            // Same per-user folder the reader and writer use outside "SVN" mode.
            String my_iniFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\My Games\Rise Of The Triad\ROTTGame\Config\";
            // Source of the shipped ini files, also used by RewriteSettings when a target file is
            // missing.
            String source_iniFolder = MainWindow.folderRoot + @"\Binaries\Config\";

            
            // Returns false without touching anything when the source folder is missing.
            if (Directory.Exists(source_iniFolder))
            {
                // Only files directly in the folder are listed; subfolders are not copied.
                string[] files = Directory.GetFiles(source_iniFolder);

                // Created only if absent, so an existing folder keeps any files that are not in
                // the source folder.
                if (!Directory.Exists(my_iniFolder))
                {
                    Directory.CreateDirectory(my_iniFolder);
                }

                // Copy the files and overwrite destination files if they already exist.
                foreach (string iniFile in files)
                {
                    // Use static Path methods to extract only the file name from the source file.
                    string fileName = Path.GetFileName(iniFile);

                    // Each file keeps its name in the destination folder.
                    string destFile = System.IO.Path.Combine(my_iniFolder, fileName);
                    // The true flag overwrites existing files. A copy that fails throws, leaving
                    // the files copied before it already replaced.
                    System.IO.File.Copy(iniFile, destFile, true);
                }

                // Marks the preset as "Custom", so SaveSettings does not rewrite
                // bLudicrousSettings afterwards.
                GraphicSetting = "Custom";
                return true;
            }
            else
            {
                // Nothing was copied and GraphicSetting keeps its previous value.
                return false;
            }
        }

        /// <summary>
        /// The purpose of this function is enterpret the graphics settings (either string to enum or enum to string), specially useful for the UI settings     
        /// </summary>
        /// <param name="graphicSetting">Property to check against</param>
        /// <param name="graphicValue">Value of the property to check up on.</param>        
        /// <param name="isGetting">Determines whether the function will take in the property entirely or convert it into a "Off/Low/Medium/High/Ludicrous/On" option    </param>   
        /// <returns> Specified graphicSetting's Off/Low/Medium/High/Ludicrous value</returns>
        private string GraphicSettingEnterpreter(string graphicSetting, string graphicValue, bool isGetting = true)
        {
            // Returned unchanged when no branch applies: for keys without a case, and in writing
            // mode for labels that a case does not accept.
            string setting = ""; // default to nothing

            // Keys are matched by switch's ordinal, case-sensitive comparison. The normal-map and
            // specular texture groups have no cases of their own; they are set alongside their
            // base group in the World, Character and Weapon cases.
            switch (graphicSetting)
            {
                case ("TEXTUREGROUP_World"):
                    {
                        // Reading mode compares the whole stored line, ignoring case, with each
                        // known preset line and returns its label. A line that matches none falls
                        // back to "Medium" in the four-tier cases and to "Off" in the two-state
                        // cases.
                        if (isGetting)
                        {
                            // Example: "TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=512,...)"
                            // exactly as SetMediumGraphics writes it yields "Medium". Any change
                            // in spacing or field order, or a bare key left after a failed load,
                            // also yields "Medium" through the fallback.
                            if (graphicValue.Equals("TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "Low";
                            else if (graphicValue.Equals("TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "Medium";
                            else if (graphicValue.Equals("TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "High";
                            else if (graphicValue.Equals("TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "Ludicrous";
                            else
                                setting = "Medium";
                        }
                        else
                        {
                            // Writing mode turns a label back into a full line. Setting the World
                            // group also sets its NormalMap and Specular companions to the same
                            // tier, so the three World groups change together.
                            if (graphicValue.Equals("Low", StringComparison.OrdinalIgnoreCase))
                            {
                                // The returned line is what the public setter stores in
                                // TEXTUREGROUP_World; the two companions are assigned directly
                                // here.
                                setting = "TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WorldNormalMap = "TEXTUREGROUP_WorldNormalMap=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WorldSpecular = "TEXTUREGROUP_WorldSpecular=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                            else if (graphicValue.Equals("Medium", StringComparison.OrdinalIgnoreCase))
                            {
                                setting = "TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WorldNormalMap = "TEXTUREGROUP_WorldNormalMap=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WorldSpecular = "TEXTUREGROUP_WorldSpecular=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                            else if (graphicValue.Equals("High", StringComparison.OrdinalIgnoreCase))
                            {
                                setting = "TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WorldNormalMap = "TEXTUREGROUP_WorldNormalMap=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WorldSpecular = "TEXTUREGROUP_WorldSpecular=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                            else if (graphicValue.Equals("Ludicrous", StringComparison.OrdinalIgnoreCase))
                            {
                                setting = "TEXTUREGROUP_World=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WorldNormalMap = "TEXTUREGROUP_WorldNormalMap=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WorldSpecular = "TEXTUREGROUP_WorldSpecular=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                        }
                        break;
                    }
                // Character textures follow the same scheme as World, carrying CharacterNormalMap
                // and CharacterSpecular along with them.
                case ("TEXTUREGROUP_Character"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "Low";
                            else if (graphicValue.Equals("TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "Medium";
                            else if (graphicValue.Equals("TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "High";
                            else if (graphicValue.Equals("TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "Ludicrous";
                            else
                                setting = "Medium";
                        }
                        else
                        {
                            if (graphicValue.Equals("Low", StringComparison.OrdinalIgnoreCase))
                            {
                                setting = "TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_CharacterNormalMap = "TEXTUREGROUP_CharacterNormalMap=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_CharacterSpecular = "TEXTUREGROUP_CharacterSpecular=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                            else if (graphicValue.Equals("Medium", StringComparison.OrdinalIgnoreCase))
                            {
                                setting = "TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_CharacterNormalMap = "TEXTUREGROUP_CharacterNormalMap=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_CharacterSpecular = "TEXTUREGROUP_CharacterSpecular=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                            else if (graphicValue.Equals("High", StringComparison.OrdinalIgnoreCase))
                            {
                                setting = "TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_CharacterNormalMap = "TEXTUREGROUP_CharacterNormalMap=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_CharacterSpecular = "TEXTUREGROUP_CharacterSpecular=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                            else if (graphicValue.Equals("Ludicrous", StringComparison.OrdinalIgnoreCase))
                            {
                                setting = "TEXTUREGROUP_Character=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_CharacterNormalMap = "TEXTUREGROUP_CharacterNormalMap=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_CharacterSpecular = "TEXTUREGROUP_CharacterSpecular=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                        }
                        break;
                    }
                // Weapon textures follow the same scheme, updating WeaponNormalMap and
                // WeaponSpecular at the same time.
                case ("TEXTUREGROUP_Weapon"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "Low";
                            else if (graphicValue.Equals("TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "Medium";
                            else if (graphicValue.Equals("TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "High";
                            else if (graphicValue.Equals("TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "Ludicrous";
                            else
                                setting = "Medium";
                        }
                        else
                        {
                            if (graphicValue.Equals("Low", StringComparison.OrdinalIgnoreCase))
                            {
                                setting = "TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WeaponNormalMap = "TEXTUREGROUP_WeaponNormalMap=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WeaponSpecular = "TEXTUREGROUP_WeaponSpecular=(MinLODSize=1,MaxLODSize=256,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                            else if (graphicValue.Equals("Medium", StringComparison.OrdinalIgnoreCase))
                            {
                                setting = "TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WeaponNormalMap = "TEXTUREGROUP_WeaponNormalMap=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WeaponSpecular = "TEXTUREGROUP_WeaponSpecular=(MinLODSize=1,MaxLODSize=512,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                            else if (graphicValue.Equals("High", StringComparison.OrdinalIgnoreCase))
                            {
                                setting = "TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WeaponNormalMap = "TEXTUREGROUP_WeaponNormalMap=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WeaponSpecular = "TEXTUREGROUP_WeaponSpecular=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                            else if (graphicValue.Equals("Ludicrous", StringComparison.OrdinalIgnoreCase))
                            {
                                setting = "TEXTUREGROUP_Weapon=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WeaponNormalMap = "TEXTUREGROUP_WeaponNormalMap=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                                this.TEXTUREGROUP_WeaponSpecular = "TEXTUREGROUP_WeaponSpecular=(MinLODSize=1,MaxLODSize=2048,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            }
                        }
                        break;
                    }
                // Building faces are a two-state setting encoded in MaxLODSize: 1024 means On and
                // 8 means Off.
                case ("TEXTUREGROUP_ProcBuilding_Face"):
                    {
                        if (isGetting)
                        {
                            // Any other stored size, such as 512 or 2048, reads as Off through the
                            // last branch.
                            if (graphicValue.Equals("TEXTUREGROUP_ProcBuilding_Face=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else if (graphicValue.Equals("TEXTUREGROUP_ProcBuilding_Face=(MinLODSize=1,MaxLODSize=8,LODBias=0,MinMagFilter=aniso,MipFilter=point)", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            // Labels other than On and Off, including Low or High, leave the
                            // result empty.
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "TEXTUREGROUP_ProcBuilding_Face=(MinLODSize=1,MaxLODSize=1024,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "TEXTUREGROUP_ProcBuilding_Face=(MinLODSize=1,MaxLODSize=8,LODBias=0,MinMagFilter=aniso,MipFilter=point)";
                        }
                        break;
                    }
                // Typical two-state key: "StaticDecals=True" reads as On, "StaticDecals=False" as
                // Off, and anything else, such as "StaticDecals=1", also as Off. Writing accepts
                // On or Off in any letter case.
                case ("StaticDecals"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("StaticDecals=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("StaticDecals=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "StaticDecals=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "StaticDecals=False";
                        }
                        break;
                    }
                case ("DynamicDecals"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("DynamicDecals=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("DynamicDecals=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "DynamicDecals=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "DynamicDecals=False";
                        }
                        break;
                    }
                case ("UnbatchedDecals"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("UnbatchedDecals=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("UnbatchedDecals=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "UnbatchedDecals=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "UnbatchedDecals=False";
                        }
                        break;
                    }
                // Four-tier numeric key: the exact texts 0.4, 0.5, 0.8 and 1.0 map to Low, Medium,
                // High and Ludicrous. The comparison is on text, so "DecalCullDistanceScale=1"
                // differs from "DecalCullDistanceScale=1.0" and reads as Medium.
                case ("DecalCullDistanceScale"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("DecalCullDistanceScale=0.4", StringComparison.OrdinalIgnoreCase))
                                setting = "Low";
                            else if (graphicValue.Equals("DecalCullDistanceScale=0.5", StringComparison.OrdinalIgnoreCase))
                                setting = "Medium";
                            else if (graphicValue.Equals("DecalCullDistanceScale=0.8", StringComparison.OrdinalIgnoreCase))
                                setting = "High";
                            else if (graphicValue.Equals("DecalCullDistanceScale=1.0", StringComparison.OrdinalIgnoreCase))
                                setting = "Ludicrous";
                            else
                                setting = "Medium";
                        }
                        else
                        {
                            // Each label produces exactly the text its preset writes, so a value
                            // set here reads back with the same label.
                            if (graphicValue.Equals("Low", StringComparison.OrdinalIgnoreCase))
                                setting = "DecalCullDistanceScale=0.4";
                            else if (graphicValue.Equals("Medium", StringComparison.OrdinalIgnoreCase))
                                setting = "DecalCullDistanceScale=0.5";
                            else if (graphicValue.Equals("High", StringComparison.OrdinalIgnoreCase))
                                setting = "DecalCullDistanceScale=0.8";
                            else if (graphicValue.Equals("Ludicrous", StringComparison.OrdinalIgnoreCase))
                                setting = "DecalCullDistanceScale=1.0";
                        }
                        break;
                    }
                // Same two-state pattern: True is On, False is Off, anything else reads as Off.
                case ("DynamicShadows"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("DynamicShadows=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("DynamicShadows=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "DynamicShadows=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "DynamicShadows=False";
                        }
                        break;
                    }
                case ("LightEnvironmentShadows"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("LightEnvironmentShadows=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("LightEnvironmentShadows=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "LightEnvironmentShadows=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "LightEnvironmentShadows=False";
                        }
                        break;
                    }
                case ("MotionBlur"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("MotionBlur=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("MotionBlur=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "MotionBlur=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "MotionBlur=False";
                        }
                        break;
                    }
                case ("DepthOfField"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("DepthOfField=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("DepthOfField=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "DepthOfField=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "DepthOfField=False";
                        }
                        break;
                    }
                case ("AmbientOcclusion"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("AmbientOcclusion=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("AmbientOcclusion=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "AmbientOcclusion=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "AmbientOcclusion=False";
                        }
                        break;
                    }
                case ("Bloom"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("Bloom=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("Bloom=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "Bloom=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "Bloom=False";
                        }
                        break;
                    }
                case ("bAllowLightShafts"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bAllowLightShafts=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bAllowLightShafts=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowLightShafts=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowLightShafts=False";
                        }
                        break;
                    }
                case ("Distortion"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("Distortion=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("Distortion=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "Distortion=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "Distortion=False";
                        }
                        break;
                    }
                case ("DropParticleDistortion"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("DropParticleDistortion=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("DropParticleDistortion=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "DropParticleDistortion=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "DropParticleDistortion=False";
                        }
                        break;
                    }
                case ("LensFlares"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("LensFlares=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("LensFlares=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "LensFlares=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "LensFlares=False";
                        }
                        break;
                    }
                case ("UseVsync"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("UseVsync=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("UseVsync=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "UseVsync=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "UseVsync=False";
                        }
                        break;
                    }
                case ("AllowRadialBlur"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("AllowRadialBlur=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("AllowRadialBlur=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "AllowRadialBlur=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "AllowRadialBlur=False";
                        }
                        break;
                    }
                case ("bAllowSeparateTranslucency"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bAllowSeparateTranslucency=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bAllowSeparateTranslucency=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowSeparateTranslucency=False";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowSeparateTranslucency=False";
                        }
                        break;
                    }
                // Fullscreen follows the two-state pattern; "Fullscreen=False" is the only way to
                // get windowed mode, as every preset writes True.
                case ("Fullscreen"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("Fullscreen=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("Fullscreen=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "Fullscreen=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "Fullscreen=False";
                        }
                        break;
                    }
                case ("bAllowPostprocessMLAA"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bAllowPostprocessMLAA=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bAllowPostprocessMLAA=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowPostprocessMLAA=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowPostprocessMLAA=False";
                        }
                        break;
                    }
                case ("bAllowHighQualityMaterials"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bAllowHighQualityMaterials=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bAllowHighQualityMaterials=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowHighQualityMaterials=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowHighQualityMaterials=False";
                        }
                        break;
                    }
                // Inverted encoding: a bias of 0 is reported as On and a bias of 1 as Off,
                // matching the high and low presets.
                case ("SkeletalMeshLODBias"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("SkeletalMeshLODBias=1", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("SkeletalMeshLODBias=0", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            // Writing On therefore produces "SkeletalMeshLODBias=0".
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "SkeletalMeshLODBias=0";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "SkeletalMeshLODBias=1";
                        }
                        break;
                    }
                // Four-tier integer key; the stored numbers are 0, 1, 2 and 4.
                case ("DetailMode"):
                    {
                        if (isGetting)
                        {
                            // DetailMode=3 has no label here and would read back as Medium.
                            if (graphicValue.Equals("DetailMode=0", StringComparison.OrdinalIgnoreCase))
                                setting = "Low";
                            else if (graphicValue.Equals("DetailMode=1", StringComparison.OrdinalIgnoreCase))
                                setting = "Medium";
                            else if (graphicValue.Equals("DetailMode=2", StringComparison.OrdinalIgnoreCase))
                                setting = "High";
                            else if (graphicValue.Equals("DetailMode=4", StringComparison.OrdinalIgnoreCase))
                                setting = "Ludicrous";
                            else
                                setting = "Medium";
                        }
                        else
                        {
                            if (graphicValue.Equals("Low", StringComparison.OrdinalIgnoreCase))
                                setting = "DetailMode=0";
                            else if (graphicValue.Equals("Medium", StringComparison.OrdinalIgnoreCase))
                                setting = "DetailMode=1";
                            else if (graphicValue.Equals("High", StringComparison.OrdinalIgnoreCase))
                                setting = "DetailMode=2";
                            else if (graphicValue.Equals("Ludicrous", StringComparison.OrdinalIgnoreCase))
                                setting = "DetailMode=4";
                        }
                        break;
                    }
                // Draw-distance tiers are 0.8, 0.9, 1.0 and 1.2, compared as text.
                case ("MaxDrawDistanceScale"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("MaxDrawDistanceScale=0.8", StringComparison.OrdinalIgnoreCase))
                                setting = "Low";
                            else if (graphicValue.Equals("MaxDrawDistanceScale=0.9", StringComparison.OrdinalIgnoreCase))
                                setting = "Medium";
                            else if (graphicValue.Equals("MaxDrawDistanceScale=1.0", StringComparison.OrdinalIgnoreCase))
                                setting = "High";
                            else if (graphicValue.Equals("MaxDrawDistanceScale=1.2", StringComparison.OrdinalIgnoreCase))
                                setting = "Ludicrous";
                            else
                                setting = "Medium";
                        }
                        else
                        {
                            if (graphicValue.Equals("Low", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxDrawDistanceScale=0.8";
                            else if (graphicValue.Equals("Medium", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxDrawDistanceScale=0.9";
                            else if (graphicValue.Equals("High", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxDrawDistanceScale=1.0";
                            else if (graphicValue.Equals("Ludicrous", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxDrawDistanceScale=1.2";
                        }
                        break;
                    }
                // Anisotropy tiers are 1, 2, 8 and 16; a stored 4 reads as Medium.
                case ("MaxAnisotropy"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("MaxAnisotropy=1", StringComparison.OrdinalIgnoreCase))
                                setting = "Low";
                            else if (graphicValue.Equals("MaxAnisotropy=2", StringComparison.OrdinalIgnoreCase))
                                setting = "Medium";
                            else if (graphicValue.Equals("MaxAnisotropy=8", StringComparison.OrdinalIgnoreCase))
                                setting = "High";
                            else if (graphicValue.Equals("MaxAnisotropy=16", StringComparison.OrdinalIgnoreCase))
                                setting = "Ludicrous";
                            else
                                setting = "Medium";
                        }
                        else
                        {
                            if (graphicValue.Equals("Low", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxAnisotropy=1";
                            else if (graphicValue.Equals("Medium", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxAnisotropy=2";
                            else if (graphicValue.Equals("High", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxAnisotropy=8";
                            else if (graphicValue.Equals("Ludicrous", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxAnisotropy=16";
                        }
                        break;
                    }
                // Shadow resolutions skip 1024: 256, 512, 2048 and 4096 map to the four tiers.
                case ("MaxShadowResolution"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("MaxShadowResolution=256", StringComparison.OrdinalIgnoreCase))
                                setting = "Low";
                            else if (graphicValue.Equals("MaxShadowResolution=512", StringComparison.OrdinalIgnoreCase))
                                setting = "Medium";
                            else if (graphicValue.Equals("MaxShadowResolution=2048", StringComparison.OrdinalIgnoreCase))
                                setting = "High";
                            else if (graphicValue.Equals("MaxShadowResolution=4096", StringComparison.OrdinalIgnoreCase))
                                setting = "Ludicrous";
                            else
                                setting = "Medium";
                        }
                        else
                        {
                            if (graphicValue.Equals("Low", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxShadowResolution=256";
                            else if (graphicValue.Equals("Medium", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxShadowResolution=512";
                            else if (graphicValue.Equals("High", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxShadowResolution=2048";
                            else if (graphicValue.Equals("Ludicrous", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxShadowResolution=4096";
                        }
                        break;
                    }
                // Uses the same four resolutions as MaxShadowResolution, and every preset sets
                // both keys to the same number.
                case ("MaxWholeSceneDominantShadowResolution"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("MaxWholeSceneDominantShadowResolution=256", StringComparison.OrdinalIgnoreCase))
                                setting = "Low";
                            else if (graphicValue.Equals("MaxWholeSceneDominantShadowResolution=512", StringComparison.OrdinalIgnoreCase))
                                setting = "Medium";
                            else if (graphicValue.Equals("MaxWholeSceneDominantShadowResolution=2048", StringComparison.OrdinalIgnoreCase))
                                setting = "High";
                            else if (graphicValue.Equals("MaxWholeSceneDominantShadowResolution=4096", StringComparison.OrdinalIgnoreCase))
                                setting = "Ludicrous";
                            else
                                setting = "Medium";
                        }
                        else
                        {
                            if (graphicValue.Equals("Low", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxWholeSceneDominantShadowResolution=256";
                            else if (graphicValue.Equals("Medium", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxWholeSceneDominantShadowResolution=512";
                            else if (graphicValue.Equals("High", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxWholeSceneDominantShadowResolution=2048";
                            else if (graphicValue.Equals("Ludicrous", StringComparison.OrdinalIgnoreCase))
                                setting = "MaxWholeSceneDominantShadowResolution=4096";
                        }
                        break;
                    }
                // Texel densities 0.5, 0.9, 2.0 and 4.0, compared as text, so "2" instead of "2.0"
                // reads as Medium.
                case ("ShadowTexelsPerPixel"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("ShadowTexelsPerPixel=0.5", StringComparison.OrdinalIgnoreCase))
                                setting = "Low";
                            else if (graphicValue.Equals("ShadowTexelsPerPixel=0.9", StringComparison.OrdinalIgnoreCase))
                                setting = "Medium";
                            else if (graphicValue.Equals("ShadowTexelsPerPixel=2.0", StringComparison.OrdinalIgnoreCase))
                                setting = "High";
                            else if (graphicValue.Equals("ShadowTexelsPerPixel=4.0", StringComparison.OrdinalIgnoreCase))
                                setting = "Ludicrous";
                            else
                                setting = "Medium";
                        }
                        else
                        {
                            if (graphicValue.Equals("Low", StringComparison.OrdinalIgnoreCase))
                                setting = "ShadowTexelsPerPixel=0.5";
                            else if (graphicValue.Equals("Medium", StringComparison.OrdinalIgnoreCase))
                                setting = "ShadowTexelsPerPixel=0.9";
                            else if (graphicValue.Equals("High", StringComparison.OrdinalIgnoreCase))
                                setting = "ShadowTexelsPerPixel=2.0";
                            else if (graphicValue.Equals("Ludicrous", StringComparison.OrdinalIgnoreCase))
                                setting = "ShadowTexelsPerPixel=4.0";
                        }
                        break;
                    }
                // Every preset writes True, so this key reads as On unless the file or the GUI
                // changed it.
                case ("bAllowWholeSceneDominantShadows"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bAllowWholeSceneDominantShadows=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bAllowWholeSceneDominantShadows=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowWholeSceneDominantShadows=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowWholeSceneDominantShadows=False";
                        }
                        break;
                    }
                case ("bUseConservativeShadowBounds"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bUseConservativeShadowBounds=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bUseConservativeShadowBounds=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bUseConservativeShadowBounds=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bUseConservativeShadowBounds=False";
                        }
                        break;
                    }
                case ("bAllowFracturedDamage"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bAllowFracturedDamage=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bAllowFracturedDamage=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowFracturedDamage=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bAllowFracturedDamage=False";
                        }
                        break;
                    }
                // 0.25, 0.5, 1.0 and 2.0 map to the four tiers, mirroring the presets.
                case ("FractureCullDistanceScale"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("FractureCullDistanceScale=0.25", StringComparison.OrdinalIgnoreCase))
                                setting = "Low";
                            else if (graphicValue.Equals("FractureCullDistanceScale=0.5", StringComparison.OrdinalIgnoreCase))
                                setting = "Medium";
                            else if (graphicValue.Equals("FractureCullDistanceScale=1.0", StringComparison.OrdinalIgnoreCase))
                                setting = "High";
                            else if (graphicValue.Equals("FractureCullDistanceScale=2.0", StringComparison.OrdinalIgnoreCase))
                                setting = "Ludicrous";
                            else
                                setting = "Medium";
                        }
                        else
                        {
                            if (graphicValue.Equals("Low", StringComparison.OrdinalIgnoreCase))
                                setting = "FractureCullDistanceScale=0.25";
                            else if (graphicValue.Equals("Medium", StringComparison.OrdinalIgnoreCase))
                                setting = "FractureCullDistanceScale=0.5";
                            else if (graphicValue.Equals("High", StringComparison.OrdinalIgnoreCase))
                                setting = "FractureCullDistanceScale=1.0";
                            else if (graphicValue.Equals("Ludicrous", StringComparison.OrdinalIgnoreCase))
                                setting = "FractureCullDistanceScale=2.0";
                        }
                        break;
                    }
                // Two-state key from ROTTEngine.ini; every preset writes False.
                case ("bSmoothFrameRate"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bSmoothFrameRate=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bSmoothFrameRate=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bSmoothFrameRate=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bSmoothFrameRate=False";
                        }
                        break;
                    }
                // Two-state key from ROTTInput.ini; no preset writes it.
                case ("bEnableMouseSmoothing"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bEnableMouseSmoothing=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bEnableMouseSmoothing=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bEnableMouseSmoothing=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bEnableMouseSmoothing=False";
                        }
                        break;
                    }
                // Inverted because the key disables something:
                // "bDisablePhysXHardwareSupport=False" reads as On and "=True" as Off. Every
                // preset writes True, which shows as Off.
                case ("bDisablePhysXHardwareSupport"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bDisablePhysXHardwareSupport=True", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bDisablePhysXHardwareSupport=False", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            // Writing On yields False and Off yields True, the reverse of the
                            // label.
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bDisablePhysXHardwareSupport=False";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bDisablePhysXHardwareSupport=True";
                        }
                        break;
                    }
                // Two-state key from ROTTGame.ini; every preset writes False.
                case ("bPhysXEnabled"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bPhysXEnabled=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bPhysXEnabled=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bPhysXEnabled=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bPhysXEnabled=False";
                        }
                        break;
                    }
                // Two-state key from ROTTEngine.ini that no preset changes.
                case ("bUseAsyncUPNP"):
                    {
                        if (isGetting)
                        {
                            if (graphicValue.Equals("bUseAsyncUPNP=False", StringComparison.OrdinalIgnoreCase))
                                setting = "Off";
                            else if (graphicValue.Equals("bUseAsyncUPNP=True", StringComparison.OrdinalIgnoreCase))
                                setting = "On";
                            else
                                setting = "Off";
                        }
                        else
                        {
                            if (graphicValue.Equals("On", StringComparison.OrdinalIgnoreCase))
                                setting = "bUseAsyncUPNP=True";
                            else if (graphicValue.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                setting = "bUseAsyncUPNP=False";
                        }
                        break;
                    }
                // Keys not listed above end here and return the empty setting.
                default:
                    {
                        break;
                    }

            }
           
            // In reading mode the result is a label; in writing mode it is a full "key=value" line
            // or empty.
            return setting;
        }
        #region Public Getters Setters for the GUI
        /// <summary>
        /// GUI-facing wrapper: the getter turns the stored line into a label and the setter turns a
        /// label back into a line. Because the World setter also updates the normal-map and
        /// specular companions, assigning it replaces any separate choice made for those two.
        /// </summary>
        public string PublicTEXTUREGROUP_World
        {
            // If the key was not found at load, the property still holds "TEXTUREGROUP_World",
            // which matches no preset line and shows as Medium.
            get { return GraphicSettingEnterpreter("TEXTUREGROUP_World", this.TEXTUREGROUP_World); }
            // Passing false selects writing mode, so the value must be a label such as "High", not
            // an ini line.
            set { this.TEXTUREGROUP_World = GraphicSettingEnterpreter("TEXTUREGROUP_World", value, false); }
        }

        public string PublicTEXTUREGROUP_WorldNormalMap
        {
            get { return GraphicSettingEnterpreter("TEXTUREGROUP_WorldNormalMap", this.TEXTUREGROUP_WorldNormalMap); }
            set { this.TEXTUREGROUP_WorldNormalMap = GraphicSettingEnterpreter("TEXTUREGROUP_WorldNormalMap", value, false); }
        }
        public string PublicTEXTUREGROUP_WorldSpecular
        {
            get { return GraphicSettingEnterpreter("TEXTUREGROUP_WorldSpecular", this.TEXTUREGROUP_WorldSpecular); }
            set { this.TEXTUREGROUP_WorldSpecular = GraphicSettingEnterpreter("TEXTUREGROUP_WorldSpecular", value, false); }
        }
        public string PublicTEXTUREGROUP_Character
        {
            get { return GraphicSettingEnterpreter("TEXTUREGROUP_Character", this.TEXTUREGROUP_Character); }
            set { this.TEXTUREGROUP_Character = GraphicSettingEnterpreter("TEXTUREGROUP_Character", value, false); }
        }
        public string PublicTEXTUREGROUP_CharacterNormalMap
        {
            get { return GraphicSettingEnterpreter("TEXTUREGROUP_CharacterNormalMap", this.TEXTUREGROUP_CharacterNormalMap); }
            set { this.TEXTUREGROUP_CharacterNormalMap = GraphicSettingEnterpreter("TEXTUREGROUP_CharacterNormalMap", value, false); }
        }
        public string PublicTEXTUREGROUP_CharacterSpecular
        {
            get { return GraphicSettingEnterpreter("TEXTUREGROUP_CharacterSpecular", this.TEXTUREGROUP_CharacterSpecular); }
            set { this.TEXTUREGROUP_CharacterSpecular = GraphicSettingEnterpreter("TEXTUREGROUP_CharacterSpecular", value, false); }
        }
        public string PublicTEXTUREGROUP_Weapon
        {
            get { return GraphicSettingEnterpreter("TEXTUREGROUP_Weapon", this.TEXTUREGROUP_Weapon); }
            set { this.TEXTUREGROUP_Weapon = GraphicSettingEnterpreter("TEXTUREGROUP_Weapon", value, false); }
        }
        public string PublicTEXTUREGROUP_WeaponNormalMap
        {
            get { return GraphicSettingEnterpreter("TEXTUREGROUP_WeaponNormalMap", this.TEXTUREGROUP_WeaponNormalMap); }
            set { this.TEXTUREGROUP_WeaponNormalMap = GraphicSettingEnterpreter("TEXTUREGROUP_WeaponNormalMap", value, false); }
        }
        public string PublicTEXTUREGROUP_WeaponSpecular
        {
            get { return GraphicSettingEnterpreter("TEXTUREGROUP_WeaponSpecular", this.TEXTUREGROUP_WeaponSpecular); }
            set { this.TEXTUREGROUP_WeaponSpecular = GraphicSettingEnterpreter("TEXTUREGROUP_WeaponSpecular", value, false); }
        }
        public string PublicTEXTUREGROUP_ProcBuilding_Face
        {
            get { return GraphicSettingEnterpreter("TEXTUREGROUP_ProcBuilding_Face", this.TEXTUREGROUP_ProcBuilding_Face); }
            set { this.TEXTUREGROUP_ProcBuilding_Face = GraphicSettingEnterpreter("TEXTUREGROUP_ProcBuilding_Face", value, false); }
        }
        /// <summary>
        /// Two-state wrapper: the GUI reads and writes "On" or "Off" while the property keeps the
        /// full ini line.
        /// </summary>
        public string PublicStaticDecals
        {
            get { return GraphicSettingEnterpreter("StaticDecals", this.StaticDecals); }
            set { this.StaticDecals = GraphicSettingEnterpreter("StaticDecals", value, false); }
        }
        public string PublicDynamicDecals
        {
            get { return GraphicSettingEnterpreter("DynamicDecals", this.DynamicDecals); }
            set { this.DynamicDecals = GraphicSettingEnterpreter("DynamicDecals", value, false); }
        }
        public string PublicUnbatchedDecals
        {
            get { return GraphicSettingEnterpreter("UnbatchedDecals", this.UnbatchedDecals); }
            set { this.UnbatchedDecals = GraphicSettingEnterpreter("UnbatchedDecals", value, false); }
        }
        /// <summary>
        /// Four-tier wrapper: the GUI sees Low, Medium, High or Ludicrous, and the stored line
        /// carries the matching number.
        /// </summary>
        public string PublicDecalCullDistanceScale
        {
            get { return GraphicSettingEnterpreter("DecalCullDistanceScale", this.DecalCullDistanceScale); }
            set { this.DecalCullDistanceScale = GraphicSettingEnterpreter("DecalCullDistanceScale", value, false); }
        }
        public string PublicDynamicShadows
        {
            get { return GraphicSettingEnterpreter("DynamicShadows", this.DynamicShadows); }
            set { this.DynamicShadows = GraphicSettingEnterpreter("DynamicShadows", value, false); }
        }
        public string PublicLightEnvironmentShadows
        {
            get { return GraphicSettingEnterpreter("LightEnvironmentShadows", this.LightEnvironmentShadows); }
            set { this.LightEnvironmentShadows = GraphicSettingEnterpreter("LightEnvironmentShadows", value, false); }
        }
        public string PublicMotionBlur
        {
            get { return GraphicSettingEnterpreter("MotionBlur", this.MotionBlur); }
            set { this.MotionBlur = GraphicSettingEnterpreter("MotionBlur", value, false); }
        }
        public string PublicDepthOfField
        {
            get { return GraphicSettingEnterpreter("DepthOfField", this.DepthOfField); }
            set { this.DepthOfField = GraphicSettingEnterpreter("DepthOfField", value, false); }
        }
        public string PublicAmbientOcclusion
        {
            get { return GraphicSettingEnterpreter("AmbientOcclusion", this.AmbientOcclusion); }
            set { this.AmbientOcclusion = GraphicSettingEnterpreter("AmbientOcclusion", value, false); }
        }
        public string PublicBloom
        {
            get { return GraphicSettingEnterpreter("Bloom", this.Bloom); }
            set { this.Bloom = GraphicSettingEnterpreter("Bloom", value, false); }
        }
        public string PublicbAllowLightShafts
        {
            get { return GraphicSettingEnterpreter("bAllowLightShafts", this.bAllowLightShafts); }
            set { this.bAllowLightShafts = GraphicSettingEnterpreter("bAllowLightShafts", value, false); }
        }
        public string PublicDistortion
        {
            get { return GraphicSettingEnterpreter("Distortion", this.Distortion); }
            set { this.Distortion = GraphicSettingEnterpreter("Distortion", value, false); }
        }
        public string PublicDropParticleDistortion
        {
            get { return GraphicSettingEnterpreter("DropParticleDistortion", this.DropParticleDistortion); }
            set { this.DropParticleDistortion = GraphicSettingEnterpreter("DropParticleDistortion", value, false); }
        }
        public string PublicLensFlares
        {
            get { return GraphicSettingEnterpreter("LensFlares", this.LensFlares); }
            set { this.LensFlares = GraphicSettingEnterpreter("LensFlares", value, false); }
        }
        public string PublicUseVsync
        {
            get { return GraphicSettingEnterpreter("UseVsync", this.UseVsync); }
            set { this.UseVsync = GraphicSettingEnterpreter("UseVsync", value, false); }
        }
        public string PublicAllowRadialBlur
        {
            get { return GraphicSettingEnterpreter("AllowRadialBlur", this.AllowRadialBlur); }
            set { this.AllowRadialBlur = GraphicSettingEnterpreter("AllowRadialBlur", value, false); }
        }
        public string PublicbAllowSeparateTranslucency
        {
            get { return GraphicSettingEnterpreter("bAllowSeparateTranslucency", this.bAllowSeparateTranslucency); }
            set { this.bAllowSeparateTranslucency = GraphicSettingEnterpreter("bAllowSeparateTranslucency", value, false); }
        }
        /// <summary>
        /// Reading shows On only for "Fullscreen=True" in any letter case.
        /// </summary>
        public string PublicFullscreen
        {
            get { return GraphicSettingEnterpreter("Fullscreen", this.Fullscreen); }
            set { this.Fullscreen = GraphicSettingEnterpreter("Fullscreen", value, false); }
        }
        public string PublicbAllowPostprocessMLAA
        {
            get { return GraphicSettingEnterpreter("bAllowPostprocessMLAA", this.bAllowPostprocessMLAA); }
            set { this.bAllowPostprocessMLAA = GraphicSettingEnterpreter("bAllowPostprocessMLAA", value, false); }
        }
        public string PublicbAllowHighQualityMaterials
        {
            get { return GraphicSettingEnterpreter("bAllowHighQualityMaterials", this.bAllowHighQualityMaterials); }
            set { this.bAllowHighQualityMaterials = GraphicSettingEnterpreter("bAllowHighQualityMaterials", value, false); }
        }
        /// <summary>
        /// Reports On when the bias is 0 and Off when it is 1.
        /// </summary>
        public string PublicSkeletalMeshLODBias
        {
            get { return GraphicSettingEnterpreter("SkeletalMeshLODBias", this.SkeletalMeshLODBias); }
            set { this.SkeletalMeshLODBias = GraphicSettingEnterpreter("SkeletalMeshLODBias", value, false); }
        }
        /// <summary>
        /// Accepts Low through Ludicrous and stores DetailMode 0, 1, 2 or 4.
        /// </summary>
        public string PublicDetailMode
        {
            get { return GraphicSettingEnterpreter("DetailMode", this.DetailMode); }
            set { this.DetailMode = GraphicSettingEnterpreter("DetailMode", value, false); }
        }
        public string PublicMaxDrawDistanceScale
        {
            get { return GraphicSettingEnterpreter("MaxDrawDistanceScale", this.MaxDrawDistanceScale); }
            set { this.MaxDrawDistanceScale = GraphicSettingEnterpreter("MaxDrawDistanceScale", value, false); }
        }
        public string PublicMaxAnisotropy
        {
            get { return GraphicSettingEnterpreter("MaxAnisotropy", this.MaxAnisotropy); }
            set { this.MaxAnisotropy = GraphicSettingEnterpreter("MaxAnisotropy", value, false); }
        }
        public string PublicMaxShadowResolution
        {
            get { return GraphicSettingEnterpreter("MaxShadowResolution", this.MaxShadowResolution); }
            set { this.MaxShadowResolution = GraphicSettingEnterpreter("MaxShadowResolution", value, false); }
        }
        public string PublicMaxWholeSceneDominantShadowResolution
        {
            get { return GraphicSettingEnterpreter("MaxWholeSceneDominantShadowResolution", this.MaxWholeSceneDominantShadowResolution); }
            set { this.MaxWholeSceneDominantShadowResolution = GraphicSettingEnterpreter("MaxWholeSceneDominantShadowResolution", value, false); }
        }
        public string PublicShadowTexelsPerPixel
        {
            get { return GraphicSettingEnterpreter("ShadowTexelsPerPixel", this.ShadowTexelsPerPixel); }
            set { this.ShadowTexelsPerPixel = GraphicSettingEnterpreter("ShadowTexelsPerPixel", value, false); }
        }
        public string PublicbAllowWholeSceneDominantShadows
        {
            get { return GraphicSettingEnterpreter("bAllowWholeSceneDominantShadows", this.bAllowWholeSceneDominantShadows); }
            set { this.bAllowWholeSceneDominantShadows = GraphicSettingEnterpreter("bAllowWholeSceneDominantShadows", value, false); }
        }
        public string PublicbUseConservativeShadowBounds
        {
            get { return GraphicSettingEnterpreter("bUseConservativeShadowBounds", this.bUseConservativeShadowBounds); }
            set { this.bUseConservativeShadowBounds = GraphicSettingEnterpreter("bUseConservativeShadowBounds", value, false); }
        }
        public string PublicbAllowFracturedDamage
        {
            get { return GraphicSettingEnterpreter("bAllowFracturedDamage", this.bAllowFracturedDamage); }
            set { this.bAllowFracturedDamage = GraphicSettingEnterpreter("bAllowFracturedDamage", value, false); }
        }
        /// <summary>
        /// Stores one of the four fracture scales the presets use.
        /// </summary>
        public string PublicFractureCullDistanceScale
        {
            get { return GraphicSettingEnterpreter("FractureCullDistanceScale", this.FractureCullDistanceScale); }
            set { this.FractureCullDistanceScale = GraphicSettingEnterpreter("FractureCullDistanceScale", value, false); }
        }
        public string PublicbSmoothFrameRate
        {
            get { return GraphicSettingEnterpreter("bSmoothFrameRate", this.bSmoothFrameRate); }
            set { this.bSmoothFrameRate = GraphicSettingEnterpreter("bSmoothFrameRate", value, false); }
        }
        public string PublicbEnableMouseSmoothing
        {
            get { return GraphicSettingEnterpreter("bEnableMouseSmoothing", this.bEnableMouseSmoothing); }
            set { this.bEnableMouseSmoothing = GraphicSettingEnterpreter("bEnableMouseSmoothing", value, false); }
        }
        /// <summary>
        /// The label is the reverse of the stored boolean, as the interpreter's case for this key
        /// shows.
        /// </summary>
        public string PublicbDisablePhysXHardwareSupport
        {
            get { return GraphicSettingEnterpreter("bDisablePhysXHardwareSupport", this.bDisablePhysXHardwareSupport); }
            set { this.bDisablePhysXHardwareSupport = GraphicSettingEnterpreter("bDisablePhysXHardwareSupport", value, false); }
        }
        /// <summary>
        /// Changes only the in-memory line; it reaches ROTTGame.ini when AcceptGraphicsChanges
        /// runs.
        /// </summary>
        public string PublicbPhysXEnabled
        {
            get { return GraphicSettingEnterpreter("bPhysXEnabled", this.bPhysXEnabled); }
            set { this.bPhysXEnabled = GraphicSettingEnterpreter("bPhysXEnabled", value, false); }
        }

        /// <summary>
        /// bUseAsyncUPNP has a wrapper and is saved with the engine file, but no preset changes it.
        /// </summary>
        public string PublicbUseAsyncUPNP
        {
            get { return GraphicSettingEnterpreter("bUseAsyncUPNP", this.bUseAsyncUPNP); }
            set { this.bUseAsyncUPNP = GraphicSettingEnterpreter("bUseAsyncUPNP", value, false); }
        }
        /// <summary>
        /// Returns the 46 bare key names: the 41 system-settings keys followed by the five from the
        /// engine, game and input files. Each also names a private property and, with a "Public"
        /// prefix, its GUI wrapper.
        /// </summary>
        public string[] GetGraphicsPropertiesList()
        {
            string[] myGraphicsPropertiesList = new string[] 
            { 
                    "TEXTUREGROUP_World",
                    "TEXTUREGROUP_WorldNormalMap",
                    "TEXTUREGROUP_WorldSpecular",
                    "TEXTUREGROUP_Character",
                    "TEXTUREGROUP_CharacterNormalMap",
                    "TEXTUREGROUP_CharacterSpecular",
                    "TEXTUREGROUP_Weapon",
                    "TEXTUREGROUP_WeaponNormalMap",
                    "TEXTUREGROUP_WeaponSpecular",
                    "TEXTUREGROUP_ProcBuilding_Face",
                    "StaticDecals",
                    "DynamicDecals",
                    "UnbatchedDecals",
                    "DecalCullDistanceScale",
                    "DynamicShadows",
                    "LightEnvironmentShadows",
                    "MotionBlur",
                    "DepthOfField",
                    "AmbientOcclusion",
                    "Bloom",
                    "bAllowLightShafts",
                    "Distortion",
                    "DropParticleDistortion",
                    "LensFlares",
                    "UseVsync",
                    "AllowRadialBlur",
                    "bAllowSeparateTranslucency",
                    "Fullscreen",
                    "bAllowPostprocessMLAA",
                    "bAllowHighQualityMaterials",
                    "SkeletalMeshLODBias",
                    "DetailMode",
                    "MaxDrawDistanceScale",
                    "MaxAnisotropy",
                    "MaxShadowResolution",
                    "MaxWholeSceneDominantShadowResolution",
                    "ShadowTexelsPerPixel",
                    "bAllowWholeSceneDominantShadows",
                    "bUseConservativeShadowBounds",
                    "bAllowFracturedDamage",
                    "FractureCullDistanceScale",
                    "bSmoothFrameRate",
                    "bEnableMouseSmoothing",
                    "bDisablePhysXHardwareSupport",
                    "bPhysXEnabled",
                    "bUseAsyncUPNP" 
            };

            // Built fresh from literals on each call, so it never reflects current values.
            return myGraphicsPropertiesList;
        }
        #endregion
    }
}
