/* Stand-in for the game's iOS native plug-in (DllImport "__Internal"): the in-app store and the device's language.
   A billing stand-in: nothing is ever sold here; every purchase and restore answers unpaid.
   It answers as the plug-in does, through UnitySendMessage, which the UnityEngine stand-in hands it at start. */
#include <stdlib.h>
#include <string.h>

typedef void (*UnitySendMessageFunc)(const char *obj, const char *method, const char *msg);
static UnitySendMessageFunc UnitySendMessage;

void SetUnitySendMessage(UnitySendMessageFunc func) { UnitySendMessage = func; }

int CanPurchase(void) { return 1; }

void BuyPro2(void) { UnitySendMessage("IAPStore", "transactionState", "failed"); }

void Restore(void) { UnitySendMessage("IAPStore", "transactionState", "reNull"); }

void initProductInfo(void) { UnitySendMessage("IAPStore", "transactionState", "notInfo"); }

void GetIosLanguage(void) {
    const char *lang = getenv("LANG");
    UnitySendMessage("getAndSetLocalize", "SetLanguage", lang && strncmp(lang, "zh", 2) == 0 ? "zh-Hans" : "en");
}
