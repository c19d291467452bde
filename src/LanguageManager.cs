/*
 * Supplies the bet prompt text through one lazily created shared instance, choosing it by the
 * device's system language.
 */
using UnityEngine;

public class LanguageManager {
    private static LanguageManager languageManager;

    public static LanguageManager getInstance() {
        if (languageManager == null) {
            languageManager = new LanguageManager();
        }
        return languageManager;
    }

    public string guideClickToBet() {
        // Any system language other than Vietnamese gets the English text.
        if (Application.systemLanguage == SystemLanguage.Vietnamese) {
            return "Nhấn để đặt cược";
        }
        return "Click to bet";
    }
}
