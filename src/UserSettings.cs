/*
 * Hand-written part of UserSettings whose constructor and both event handlers have empty bodies.
 */
namespace Quran {

    internal sealed partial class UserSettings {

        public UserSettings() {
        }

        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e) {
        }

        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
        }
    }
}
