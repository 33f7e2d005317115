/* Stand-in for the mail client behind Simple MAPI (MAPI32.DLL), which this machine lacks.
 * MAPISendMail appends the message it is handed as plain text to outbox.txt in the working
 * directory instead of showing it in a mail client. MAPI's ULONG is 32 bits. */
#include <stdint.h>
#include <stdio.h>

typedef struct {
    uint32_t reserved, recipClass;
    const char *name, *address;
    uint32_t eIDSize;
    void *entryID;
} MapiRecipDesc;

typedef struct {
    uint32_t reserved, flags, position;
    const char *pathName, *fileName;
    void *fileType;
} MapiFileDesc;

typedef struct {
    uint32_t reserved;
    const char *subject, *noteText, *messageType, *dateReceived, *conversationID;
    uint32_t flags;
    MapiRecipDesc *originator;
    uint32_t recipCount;
    MapiRecipDesc *recips;
    uint32_t fileCount;
    MapiFileDesc *files;
} MapiMessage;

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2

uint32_t MAPISendMail(uintptr_t session, uintptr_t uiParam, MapiMessage *message, uint32_t flags, uint32_t reserved)
{
    FILE *outbox = fopen("outbox.txt", "a");
    if (outbox == NULL)
        return MAPI_E_FAILURE;
    for (uint32_t i = 0; i < message->recipCount; i++)
        fprintf(outbox, "To: %s\n", message->recips[i].address);
    fprintf(outbox, "Subject: %s\n", message->subject ? message->subject : "");
    for (uint32_t i = 0; i < message->fileCount; i++)
        fprintf(outbox, "Attachment: %s\n", message->files[i].pathName);
    fprintf(outbox, "\n%s\n\n", message->noteText ? message->noteText : "");
    fclose(outbox);
    return SUCCESS_SUCCESS;
}
