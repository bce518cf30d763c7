using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using System;
using System.Reflection;

namespace C1.Win.C1Thesaurus
{
    /// <summary>
    /// Designer for the C1Thesaurus component.
    /// </summary>
    public class C1ThesaurusDesigner : System.ComponentModel.Design.ComponentDesigner
    {
        private Assembly m_assembly;
        Component m_runningComponent;
        /// <summary>
        /// Designer verb that opens the About box for the component placed on the design surface.
        /// </summary>
        private void VerbAbout_Click(object sender, EventArgs e)
        {
            ProviderInfo.ShowAboutDialog(m_runningComponent);
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            // Kept so the About verb can pass the sited component to ProviderInfo.
            m_runningComponent = base.Component as Component;

            m_assembly = Assembly.GetAssembly(component.GetType());

            // The verb caption is looked up through the localization table, so it follows the
            // design-time UI language.
            Verbs.Add(new System.ComponentModel.Design.DesignerVerb(
                C1.Util.Localization.Strings.GetString("About VelteNor C1Thesaurus..."),
                new EventHandler(VerbAbout_Click)));
        }
    }
}
