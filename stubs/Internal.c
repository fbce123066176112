/* Stand-in for the iOS native side ("__Internal": StoreKit and the Facebook and Twitter share sheets), which runs
   only on an iPhone. It prints what it is asked, and StoreKit answers unpaid through UnitySendMessage, which the
   Unity stand-in hands in at start. */
#include <stdio.h>

static void (*UnitySendMessage)(const char *obj, const char *method, const char *message);

void UnitySetSendMessage(void (*send)(const char *, const char *, const char *)) {
	UnitySendMessage = send;
}

static void post(const char *site, const char *message, int shareScreenShot) {
	printf("%s post: %s (%s)\n", site, message, shareScreenShot ? "with a screenshot" : "no screenshot");
	fflush(stdout);
}

void _postOnFacebook(const char *message, int shareScreenShot) {
	post("Facebook", message, shareScreenShot);
}

void _postOnTwitter(const char *message, int shareScreenShot) {
	post("Twitter", message, shareScreenShot);
}

void _purchaseItem(const char *inApp_id) {
	UnitySendMessage("IOS_StoreKitManager", "InAppFailed", inApp_id);
}

void _restoreNonConsumableItems(void) {
	UnitySendMessage("IOS_StoreKitManager", "RestoreFailed", "nothing to restore");
}
