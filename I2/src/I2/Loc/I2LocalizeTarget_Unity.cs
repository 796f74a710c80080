using UnityEngine;
using System;
using UnityEngine.UI;
using UTF8Encoding = System.Text.UTF8Encoding;


#if UNITY_EDITOR
using UnityEditor;
#endif


namespace I2.Loc
{
    public class LocalizeTarget_UnityStandard_Prefab : LocalizeTarget<GameObject> 
    {
        static LocalizeTarget_UnityStandard_Prefab() { AutoRegister(); }
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void AutoRegister ()
        {
            I2.Loc.LocalizationManager.RegisterTarget(new TargetRegistration 
                                            { Name = "Prefab", Order = 250 });
        }
        public override bool CanUseSecondaryTerm (Localize cmp) { return true; }
        public override LocalizationTargetType GetPrimaryType (Localize cmp) { return LocalizationTargetType.GameObject; }
        public override LocalizationTargetType GetSecondaryType (Localize cmp){ return LocalizationTargetType.Text; }
        public override bool AllowsAlignmentFix () { return false; }
        public override bool AllowsFontFix() { return false; }
        public override bool AllowsSecondaryOverride() { return false; }

        public override void GetTermAndSecondary(Localize cmp, string Main, string Secondary, out string primaryTerm, out string secondaryTerm)
        {
            primaryTerm = cmp.name;
            secondaryTerm = null;
        }


        public override void ApplyTerm(Localize cmp, string mainTranslation, string secondaryTranslation)
        {
            if (string.IsNullOrEmpty(mainTranslation)) return;
            //--[ Find the prefab ]--------------------
            Transform transf = cmp.transform;

            string ObjectName = mainTranslation;
            int idx = mainTranslation.LastIndexOfAny(LanguageSourceData.CategorySeparators);
            if (idx >= 0) ObjectName = ObjectName.Substring(idx+1);
            if (mTarget && mTarget.name==ObjectName) return;

            Transform target = InstantiatePrefab_CheckingIfItExitsFirst( cmp, mainTranslation );
            if (target==null) return;

            target.name = ObjectName;

            //--[ Delete Unused Objects ]----------------
            for (int i = transf.childCount-1; i>=0; --i)
            {
                Transform child = transf.GetChild (i);
                if (child!=target) {
                    UnityEngine.Object.Destroy(child.gameObject);
                }
            }

        }

        Transform InstantiatePrefab_CheckingIfItExitsFirst( Localize cmp, string termName)
        {
            //--[ Find the Reference Asset ]----------------
            GameObject ObjectPrefab = cmp.FindTranslatedObject<GameObject>(termName);
            if (ObjectPrefab==null) return null;

            //--[ Instantiate the new content ]-------------
            GameObject oldTarget = mTarget;
            mTarget = UnityEngine.Object.Instantiate (ObjectPrefab) as GameObject;
            if (mTarget==null) return null;

            Transform transf = cmp.transform;

            Transform target = mTarget.transform;
            target.SetParent( transf );

            //--[ Ensure is in the same position as the old asset ]--
            Transform oldTransform = oldTarget ? oldTarget.transform : transf;
            target.rotation = oldTransform.rotation;
            target.position = oldTransform.position;

            return target;
        }
    }

    public class LocalizeTarget_UnityStandard_SpriteRenderer : LocalizeTarget<SpriteRenderer> 
    {
        static LocalizeTarget_UnityStandard_SpriteRenderer() { AutoRegister(); }
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void AutoRegister ()
        {
            I2.Loc.LocalizationManager.RegisterTarget(new TypedTargetRegistration<SpriteRenderer, LocalizeTarget_UnityStandard_SpriteRenderer>
                                            { Name = "SpriteRenderer", Order = 100 });
        }
        public override LocalizationTargetType GetPrimaryType (Localize cmp) {  return LocalizationTargetType.Sprite; }
        public override LocalizationTargetType GetSecondaryType (Localize cmp){ return LocalizationTargetType.Text; }
        public override bool AllowsAlignmentFix () { return false; }
        public override bool AllowsFontFix() { return false; }
        public override bool AllowsSecondaryOverride() { return false; }

        public override void GetTermAndSecondary(Localize cmp, string Main, string Secondary, out string primaryTerm, out string secondaryTerm)
        {
            Sprite sprite = mTarget.sprite;
            primaryTerm = sprite != null ? sprite.name : string.Empty;
            secondaryTerm = null;
        }

        public override void ApplyTerm(Localize cmp, string mainTranslation, string secondaryTranslation)
        {
            Sprite sprite = mTarget.sprite;
            if (sprite==null || sprite.name!=mainTranslation)
                mTarget.sprite = cmp.FindTranslatedObject<Sprite>(mainTranslation);
        }
    }

    public class LocalizeTarget_UnityStandard_VideoPlayer : LocalizeTarget<UnityEngine.Video.VideoPlayer>
    {
        static LocalizeTarget_UnityStandard_VideoPlayer() { AutoRegister(); }
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void AutoRegister()
        {
            I2.Loc.LocalizationManager.RegisterTarget(new TypedTargetRegistration<UnityEngine.Video.VideoPlayer, LocalizeTarget_UnityStandard_VideoPlayer>
                                                        { Name = "VideoPlayer", Order = 100 });
        }
        public override LocalizationTargetType GetPrimaryType(Localize cmp) { return LocalizationTargetType.Video; }
        public override LocalizationTargetType GetSecondaryType(Localize cmp) { return LocalizationTargetType.Text; }
        public override bool AllowsAlignmentFix() { return false; }
        public override bool AllowsFontFix() { return false; }
        public override bool AllowsSecondaryOverride() { return false; }

        public override void GetTermAndSecondary(Localize cmp, string Main, string Secondary, out string primaryTerm, out string secondaryTerm)
        {
            UnityEngine.Video.VideoClip clip = mTarget.clip;
            primaryTerm = clip != null ? clip.name : string.Empty;
            secondaryTerm = null;
        }

        public override void ApplyTerm(Localize cmp, string mainTranslation, string secondaryTranslation)
        {
            UnityEngine.Video.VideoClip clip = mTarget.clip;
            if (clip == null || clip.name != mainTranslation)
                mTarget.clip = cmp.FindTranslatedObject<UnityEngine.Video.VideoClip>(mainTranslation);
        }
    }
    public class LocalizeTarget_UnityUI_Image : LocalizeTarget<UnityEngine.UI.Image>
    {
        static LocalizeTarget_UnityUI_Image() { AutoRegister(); }
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void AutoRegister ()
        {
            I2.Loc.LocalizationManager.RegisterTarget(new TypedTargetRegistration<UnityEngine.UI.Image,LocalizeTarget_UnityUI_Image>
                                            { Name = "Image", Order = 100 });
        }

        public override bool AllowsFontFix() { return false; }
        public override bool AllowsAlignmentFix () { return false; }
        public override bool AllowsSecondaryOverride() { return false; }

        public override LocalizationTargetType GetPrimaryType (Localize cmp) {  return mTarget.sprite==null ? LocalizationTargetType.Texture : LocalizationTargetType.Sprite; }
        public override LocalizationTargetType GetSecondaryType (Localize cmp){ return LocalizationTargetType.Text; }

        public override void GetTermAndSecondary(Localize cmp, string Main, string Secondary, out string primaryTerm, out string secondaryTerm)
        {
            primaryTerm = mTarget.mainTexture ? mTarget.mainTexture.name : "";
            
            if (mTarget.sprite!=null && mTarget.sprite.name!=primaryTerm)
                primaryTerm += "." + mTarget.sprite.name;
            
            secondaryTerm = null;
        }

        public override void ApplyTerm(Localize cmp, string mainTranslation, string secondaryTranslation)
        {
            Sprite sprite = mTarget.sprite;
            if (sprite==null || sprite.name!=mainTranslation)
                mTarget.sprite = cmp.FindTranslatedObject<Sprite>(mainTranslation);
        }
    }

    public class LocalizeTarget_UnityUI_RawImage : LocalizeTarget<UnityEngine.UI.RawImage>
    {
        static LocalizeTarget_UnityUI_RawImage() { AutoRegister(); }
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void AutoRegister ()
        {
            I2.Loc.LocalizationManager.RegisterTarget(new TypedTargetRegistration<UnityEngine.UI.RawImage,LocalizeTarget_UnityUI_RawImage>
                                            { Name = "RawImage", Order = 100 });
        }
        public override LocalizationTargetType GetPrimaryType (Localize cmp) {  return LocalizationTargetType.Texture; }
        public override LocalizationTargetType GetSecondaryType (Localize cmp){ return LocalizationTargetType.Text; }
        public override bool AllowsAlignmentFix () { return false; }
        public override bool AllowsFontFix() { return false; }
        public override bool AllowsSecondaryOverride() { return false; }

        public override void GetTermAndSecondary(Localize cmp, string Main, string Secondary, out string primaryTerm, out string secondaryTerm)
        {
            primaryTerm = mTarget.mainTexture ? mTarget.mainTexture.name : "";
            secondaryTerm = null;
        }

        public override void ApplyTerm(Localize cmp, string mainTranslation, string secondaryTranslation)
        {
            Texture tex = mTarget.texture;
            if (tex==null || tex.name!=mainTranslation)
                mTarget.texture = cmp.FindTranslatedObject<Texture>(mainTranslation);
        }
    }

    public class LocalizeTarget_UnityUI_Text : LocalizeTarget<UnityEngine.UI.Text>
    {
        TextAnchor mAlignment_LTR, mAlignment_RTL = TextAnchor.UpperRight;
        bool mInitializeAlignment = true;
        bool mAlignmentWasRTL;

        static LocalizeTarget_UnityUI_Text() { AutoRegister(); }
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void AutoRegister ()
        {
            I2.Loc.LocalizationManager.RegisterTarget(new TypedTargetRegistration<UnityEngine.UI.Text,LocalizeTarget_UnityUI_Text>
                                            {Name = "Text", Order = 100});
        }
        public override LocalizationTargetType GetPrimaryType (Localize cmp) {  return LocalizationTargetType.Text; }
        public override LocalizationTargetType GetSecondaryType (Localize cmp){ return LocalizationTargetType.Font; }
        public override bool AllowsAlignmentFix () { return true; }
        public override bool AllowsFontFix() { return true; }
        public override bool AllowsSecondaryOverride() { return false; }

        public override void GetTermAndSecondary(Localize cmp, string Main, string Secondary, out string primaryTerm, out string secondaryTerm)
        {
            primaryTerm = mTarget ? mTarget.text : null;
            secondaryTerm = mTarget.font!=null ? mTarget.font.name : string.Empty;
        }

        public override void ApplyTerm(Localize cmp, string mainTranslation, string secondaryTranslation)
        {
            Font newFont = cmp.FindAndCacheFontForLanguage<Font>(ref mainTranslation, ref secondaryTranslation);
            if (newFont!=null && newFont != mTarget.font) {
                mTarget.font = newFont;
            }

            if (mInitializeAlignment) {
                mInitializeAlignment = false;

                mAlignmentWasRTL = LocalizationManager.IsRight2Left;
                GetAlignment( mAlignmentWasRTL, mTarget.alignment, out mAlignment_LTR, out mAlignment_RTL);
            } else {
                TextAnchor RTL_Anchor, LTR_Anchor;
                GetAlignment( mAlignmentWasRTL, mTarget.alignment, out LTR_Anchor, out RTL_Anchor );
                if (mAlignmentWasRTL && mAlignment_RTL!=RTL_Anchor || (!mAlignmentWasRTL) && mAlignment_LTR!=LTR_Anchor) {
                    mAlignment_LTR = LTR_Anchor;
                    mAlignment_RTL = RTL_Anchor;
                }
                mAlignmentWasRTL = LocalizationManager.IsRight2Left;
            }

            if (mainTranslation!=null && mTarget.text != mainTranslation) {
                if (cmp.CorrectAlignmentForRTL)
                    mTarget.alignment = LocalizationManager.IsRight2Left ?  mAlignment_RTL : mAlignment_LTR;
                mTarget.text = mainTranslation;
                mTarget.SetVerticesDirty ();
            }
        }

        void GetAlignment( bool isRTL, TextAnchor inAnchor, out TextAnchor outAnchor, out TextAnchor outAnchorRTL )
        {
            outAnchor = outAnchorRTL = inAnchor;
            if (isRTL)
            {
                switch (inAnchor)
                {
                    case TextAnchor.UpperLeft: outAnchor = TextAnchor.UpperRight; break;
                    case TextAnchor.MiddleLeft: outAnchor = TextAnchor.MiddleRight; break;
                    case TextAnchor.LowerLeft: outAnchor = TextAnchor.LowerRight; break;

                    case TextAnchor.UpperRight: outAnchor = TextAnchor.UpperLeft; break;
                    case TextAnchor.MiddleRight: outAnchor = TextAnchor.MiddleLeft; break;
                    case TextAnchor.LowerRight: outAnchor = TextAnchor.LowerLeft; break;
                }
            }
            else switch (inAnchor)
            {
                case TextAnchor.UpperRight: outAnchorRTL = TextAnchor.UpperLeft; break;
                case TextAnchor.MiddleRight: outAnchorRTL = TextAnchor.MiddleLeft; break;
                case TextAnchor.LowerRight: outAnchorRTL = TextAnchor.LowerLeft; break;

                case TextAnchor.UpperLeft: outAnchorRTL = TextAnchor.UpperRight; break;
                case TextAnchor.MiddleLeft: outAnchorRTL = TextAnchor.MiddleRight; break;
                case TextAnchor.LowerLeft: outAnchorRTL = TextAnchor.LowerRight; break;
            }
        }
    }
}
public class LocalizedTermAttribute : PropertyAttribute
{
	public string Key { get; private set; }

	public LocalizedTermAttribute( string filter = "" )
	{
		Key = filter;
	}
}
