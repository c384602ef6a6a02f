/*
 * Stand-in for the native cryptoapi.so of the GOST crypto provider and its token (see csp.h): the
 * functions that Evvetia.Crypto.Gost's LinuxImports declares, with the Win32 CryptoAPI calling
 * conventions: BOOL results, null buffers asking for sizes, handles as pointers.
 */
#include "csp.h"
#include <dirent.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define TRUE 1
#define FALSE 0
typedef int BOOL;
typedef uint32_t DWORD;

#define CRYPT_VERIFYCONTEXT 0xF0000000u
#define PP_ENUMCONTAINERS 2
#define PP_NAME 4
#define PP_CONTAINER 6
#define PP_UNIQUE_CONTAINER 36
#define CRYPT_FIRST 1
#define KP_IV 1
#define KP_ALGID 7
#define KP_CERTIFICATE 26
#define SIMPLEBLOB 1
#define PUBLICKEYBLOB 6
#define CALG_G28147 0x661E
#define CALG_GR3411 0x801E

/* Win32 x64 layouts of the certificate structures that managed code reads. */
typedef struct { DWORD cbData; unsigned char *pbData; } CRYPT_BLOB;
typedef struct { DWORD cbData; unsigned char *pbData; DWORD cUnusedBits; } CRYPT_BIT_BLOB;
typedef struct { char *pszObjId; CRYPT_BLOB Parameters; } CRYPT_ALGORITHM_IDENTIFIER;
typedef struct { CRYPT_ALGORITHM_IDENTIFIER Algorithm; CRYPT_BIT_BLOB PublicKey; } CERT_PUBLIC_KEY_INFO;
typedef struct { DWORD dwLowDateTime, dwHighDateTime; } FILETIME;
typedef struct {
    DWORD dwVersion;
    CRYPT_BLOB SerialNumber;
    CRYPT_ALGORITHM_IDENTIFIER SignatureAlgorithm;
    CRYPT_BLOB Issuer;
    FILETIME NotBefore, NotAfter;
    CRYPT_BLOB Subject;
    CERT_PUBLIC_KEY_INFO SubjectPublicKeyInfo;
    CRYPT_BIT_BLOB IssuerUniqueId, SubjectUniqueId;
    DWORD cExtension;
    void *rgExtension;
} CERT_INFO;
typedef struct {
    DWORD dwCertEncodingType;
    unsigned char *pbCertEncoded;
    DWORD cbCertEncoded;
    CERT_INFO *pCertInfo;
    void *hCertStore;
} CERT_CONTEXT;

typedef struct {
    char container[256];
    int has_container, pin_ok, enum_index;
    unsigned char d[32], pub[64];
    unsigned char *cert;
    size_t cert_len;
} prov_t;

enum kind { K_USER, K_PUBLIC, K_AGREE, K_SESSION };

typedef struct {
    enum kind kind;
    prov_t *prov;
    unsigned char pub[64];  /* K_USER, K_PUBLIC */
    unsigned char key[32];  /* K_AGREE: the shared key; K_SESSION: the cipher key */
    unsigned char iv[8];
    DWORD algid;
    gcry_cipher_hd_t cipher;
} ckey_t;

static void init(void)
{
    static int done;
    if (done)
        return;
    gcry_check_version(NULL);
    gcry_control(GCRYCTL_DISABLE_SECMEM, 0);
    gcry_control(GCRYCTL_INITIALIZATION_FINISHED, 0);
    done = 1;
}

static const char *token_dir(void)
{
    const char *dir = getenv("CSP_STANDIN_TOKEN_DIR");
    return dir && *dir ? dir : "/var/lib/csp-standin";
}

static int read_file(const char *dir, const char *name, unsigned char **data, size_t *len)
{
    char path[2048];
    snprintf(path, sizeof path, "%s/%s", dir, name);
    FILE *f = fopen(path, "rb");
    if (!f)
        return 0;
    fseek(f, 0, SEEK_END);
    *len = (size_t)ftell(f);
    fseek(f, 0, SEEK_SET);
    *data = malloc(*len + 1);
    int ok = fread(*data, 1, *len, f) == *len;
    (*data)[*len] = 0;
    fclose(f);
    if (!ok)
        free(*data);
    return ok;
}

/* The names of the token's containers, sorted; NULL-terminated. */
static char **list_containers(void)
{
    char **names = calloc(1, sizeof(char *));
    size_t n = 0;
    DIR *dir = opendir(token_dir());
    struct dirent *e;
    while (dir && (e = readdir(dir))) {
        char path[2048];
        snprintf(path, sizeof path, "%s/%s/certificate.cer", token_dir(), e->d_name);
        FILE *f = e->d_name[0] != '.' ? fopen(path, "rb") : NULL;
        if (!f)
            continue;
        fclose(f);
        names = realloc(names, (n + 2) * sizeof(char *));
        size_t i = n++;
        while (i > 0 && strcmp(names[i - 1], e->d_name) > 0) {
            names[i] = names[i - 1];
            i--;
        }
        names[i] = strdup(e->d_name);
        names[n] = NULL;
    }
    if (dir)
        closedir(dir);
    return names;
}

static void free_list(char **names)
{
    for (char **p = names; *p; p++)
        free(*p);
    free(names);
}

static BOOL put_bytes(const void *data, size_t len, unsigned char *out, DWORD *out_len)
{
    if (out && *out_len < len) {
        *out_len = (DWORD)len;
        errno = ERANGE;
        return FALSE;
    }
    if (out)
        memcpy(out, data, len);
    *out_len = (DWORD)len;
    return TRUE;
}

static ckey_t *new_key(enum kind kind, prov_t *prov)
{
    ckey_t *k = calloc(1, sizeof(ckey_t));
    k->kind = kind;
    k->prov = prov;
    return k;
}

static void session_cipher(ckey_t *k)
{
    if (k->cipher)
        gcry_cipher_close(k->cipher);
    gcry_cipher_open(&k->cipher, GCRY_CIPHER_GOST28147_MESH, GCRY_CIPHER_MODE_CFB, 0);
    gcry_cipher_setkey(k->cipher, k->key, 32);
    gcry_cipher_setiv(k->cipher, k->iv, 8);
}

BOOL ApiCryptEnumProviders(DWORD index, void *reserved, DWORD flags, DWORD *type, char *name, DWORD *name_len)
{
    if (index != 0)
        return FALSE;
    *type = PROVIDER_TYPE;
    return put_bytes(PROVIDER_NAME, sizeof PROVIDER_NAME, (unsigned char *)name, name_len);
}

BOOL ApiCryptAcquireContext(prov_t **handle, const char *container, const char *provider, int type, DWORD flags)
{
    init();
    if (provider && *provider && strcmp(provider, PROVIDER_NAME) != 0)
        return FALSE;
    prov_t *p = calloc(1, sizeof(prov_t));
    if (!(flags & CRYPT_VERIFYCONTEXT) && container && *container) {
        char dir[2048];
        unsigned char *key = NULL;
        size_t key_len = 0;
        snprintf(dir, sizeof dir, "%s/%s", token_dir(), container);
        if (!read_file(dir, "certificate.cer", &p->cert, &p->cert_len)) {
            free(p);
            return FALSE;
        }
        if (read_file(dir, "private.key", &key, &key_len) && key_len == 32) {
            memcpy(p->d, key, 32);
            ec_public(p->d, p->pub);
        }
        free(key);
        snprintf(p->container, sizeof p->container, "%s", container);
        p->has_container = 1;
    }
    *handle = p;
    return TRUE;
}

BOOL ApiSetPin(prov_t *p, DWORD param, const char *pin, DWORD flags)
{
    char dir[2048], hex[65];
    unsigned char *stored = NULL, digest[32];
    size_t len = 0;
    if (!p || !p->has_container || !pin)
        return FALSE;
    snprintf(dir, sizeof dir, "%s/%s", token_dir(), p->container);
    if (!read_file(dir, "pin.hash", &stored, &len))
        return FALSE;
    gost_hash(GCRY_MD_GOSTR3411_CP, pin, strlen(pin), digest);
    for (int i = 0; i < 32; i++)
        sprintf(hex + 2 * i, "%02x", digest[i]);
    p->pin_ok = len >= 64 && strncasecmp((char *)stored, hex, 64) == 0;
    free(stored);
    return p->pin_ok;
}

BOOL ApiCryptReleaseContext(prov_t *p, DWORD flags)
{
    if (!p)
        return FALSE;
    free(p->cert);
    free(p);
    return TRUE;
}

BOOL ApiCryptGetProvParam(prov_t *p, DWORD param, char *data, DWORD *len, DWORD flags)
{
    if (!p)
        return FALSE;
    if (param == PP_NAME)
        return put_bytes(PROVIDER_NAME, sizeof PROVIDER_NAME, (unsigned char *)data, len);
    if (param == PP_CONTAINER || param == PP_UNIQUE_CONTAINER)
        return p->has_container && put_bytes(p->container, strlen(p->container) + 1, (unsigned char *)data, len);
    if (param != PP_ENUMCONTAINERS)
        return FALSE;
    char **names = list_containers();
    int index = (flags & CRYPT_FIRST) ? 0 : p->enum_index;
    int count = 0;
    while (names[count])
        count++;
    BOOL ok = index < count && put_bytes(names[index], strlen(names[index]) + 1, (unsigned char *)data, len);
    if (ok && data)
        p->enum_index = index + 1;
    free_list(names);
    return ok;
}

BOOL ApiCryptGetUserKey(prov_t *p, DWORD spec, ckey_t **key)
{
    if (!p || !p->has_container)
        return FALSE;
    ckey_t *k = new_key(K_USER, p);
    memcpy(k->pub, p->pub, 64);
    *key = k;
    return TRUE;
}

BOOL ApiCryptGetKeyParam(ckey_t *k, DWORD param, unsigned char *data, DWORD *len, DWORD flags)
{
    if (!k)
        return FALSE;
    if (param == KP_IV && k->kind == K_SESSION)
        return put_bytes(k->iv, 8, data, len);
    if (param == KP_CERTIFICATE && k->kind == K_USER)
        return put_bytes(k->prov->cert, k->prov->cert_len, data, len);
    if (param == KP_ALGID)
        return put_bytes(&k->algid, 4, data, len);
    return FALSE;
}

BOOL ApiCryptSetKeyParam(ckey_t *k, DWORD param, const unsigned char *data, DWORD flags)
{
    if (!k || !data)
        return FALSE;
    if (param == KP_IV && k->kind == K_SESSION) {
        memcpy(k->iv, data, 8);
        session_cipher(k);
        return TRUE;
    }
    if (param == KP_ALGID && k->kind == K_AGREE) {
        memcpy(&k->algid, data, 4);
        return TRUE;
    }
    return FALSE;
}

BOOL ApiCryptGenKey(prov_t *p, DWORD algid, DWORD flags, ckey_t **key)
{
    if (!p || algid != CALG_G28147)
        return FALSE;
    ckey_t *k = new_key(K_SESSION, p);
    k->algid = algid;
    gcry_randomize(k->key, 32, GCRY_STRONG_RANDOM);
    gcry_create_nonce(k->iv, 8);
    session_cipher(k);
    *key = k;
    return TRUE;
}

BOOL ApiCryptDuplicateKey(ckey_t *k, void *reserved, DWORD flags, ckey_t **copy)
{
    if (!k)
        return FALSE;
    ckey_t *c = new_key(k->kind, k->prov);
    *c = *k;
    c->cipher = NULL;
    if (c->kind == K_SESSION)
        session_cipher(c);
    *copy = c;
    return TRUE;
}

BOOL ApiCryptDestroyKey(ckey_t *k)
{
    if (!k)
        return FALSE;
    if (k->cipher)
        gcry_cipher_close(k->cipher);
    free(k);
    return TRUE;
}

BOOL ApiCryptEncrypt(ckey_t *k, void *hash, BOOL final, DWORD flags, unsigned char *data, DWORD *len, DWORD buf_len)
{
    if (!k || k->kind != K_SESSION)
        return FALSE;
    return gcry_cipher_encrypt(k->cipher, data, *len, NULL, 0) == 0;
}

BOOL ApiCryptDecrypt(ckey_t *k, void *hash, BOOL final, DWORD flags, unsigned char *data, DWORD *len)
{
    if (!k || k->kind != K_SESSION)
        return FALSE;
    return gcry_cipher_decrypt(k->cipher, data, *len, NULL, 0) == 0;
}

/* The key that wraps a session key for one UKM: GOSTR3411-CP(shared || ukm). */
static void wrap_key(const ckey_t *agree, const unsigned char ukm[8], unsigned char kek[32])
{
    unsigned char in[40];
    memcpy(in, agree->key, 32);
    memcpy(in + 32, ukm, 8);
    gost_hash(GCRY_MD_GOSTR3411_CP, in, sizeof in, kek);
}

static void wrap_mac(const unsigned char kek[32], const unsigned char key[32], unsigned char mac[4])
{
    unsigned char full[32];
    size_t len = sizeof full;
    gcry_mac_hd_t h;
    gcry_mac_open(&h, GCRY_MAC_HMAC_GOSTR3411_CP, 0, NULL);
    gcry_mac_setkey(h, kek, 32);
    gcry_mac_write(h, key, 32);
    gcry_mac_read(h, full, &len);
    gcry_mac_close(h);
    memcpy(mac, full, 4);
}

/* PUBLICKEYBLOB: "PKB1" x || y. SIMPLEBLOB: "SKB1" ukm(8) encrypted key(32) mac(4). */
BOOL ApiCryptExportKey(ckey_t *k, ckey_t *exp, DWORD type, DWORD flags, unsigned char *data, DWORD *len)
{
    unsigned char blob[48];
    if (!k)
        return FALSE;
    if (type == PUBLICKEYBLOB && (k->kind == K_USER || k->kind == K_PUBLIC)) {
        unsigned char full[68];
        memcpy(full, "PKB1", 4);
        memcpy(full + 4, k->pub, 64);
        return put_bytes(full, sizeof full, data, len);
    }
    if (type == SIMPLEBLOB && k->kind == K_SESSION && exp && exp->kind == K_AGREE) {
        unsigned char kek[32];
        gcry_cipher_hd_t c;
        if (!data)
            return put_bytes(blob, sizeof blob, NULL, len);
        memcpy(blob, "SKB1", 4);
        gcry_create_nonce(blob + 4, 8);
        wrap_key(exp, blob + 4, kek);
        gcry_cipher_open(&c, GCRY_CIPHER_GOST28147, GCRY_CIPHER_MODE_ECB, 0);
        gcry_cipher_setkey(c, kek, 32);
        gcry_cipher_encrypt(c, blob + 12, 32, k->key, 32);
        gcry_cipher_close(c);
        wrap_mac(kek, k->key, blob + 44);
        return put_bytes(blob, sizeof blob, data, len);
    }
    return FALSE;
}

BOOL ApiCryptImportKey(prov_t *p, const unsigned char *data, DWORD len, ckey_t *pub_key, DWORD flags, ckey_t **key)
{
    if (!p || !data)
        return FALSE;
    if (len == 68 && memcmp(data, "PKB1", 4) == 0) {
        if (!pub_key) {
            ckey_t *k = new_key(K_PUBLIC, p);
            memcpy(k->pub, data + 4, 64);
            *key = k;
            return TRUE;
        }
        /* Agreement with the container's private key: only after the right PIN. */
        if (pub_key->kind != K_USER || !p->pin_ok)
            return FALSE;
        ckey_t *k = new_key(K_AGREE, p);
        if (!ec_agree(p->d, data + 4, k->key)) {
            free(k);
            return FALSE;
        }
        *key = k;
        return TRUE;
    }
    if (len == 48 && memcmp(data, "SKB1", 4) == 0 && pub_key && pub_key->kind == K_AGREE) {
        unsigned char kek[32], mac[4];
        gcry_cipher_hd_t c;
        ckey_t *k = new_key(K_SESSION, p);
        wrap_key(pub_key, data + 4, kek);
        gcry_cipher_open(&c, GCRY_CIPHER_GOST28147, GCRY_CIPHER_MODE_ECB, 0);
        gcry_cipher_setkey(c, kek, 32);
        gcry_cipher_decrypt(c, k->key, 32, data + 12, 32);
        gcry_cipher_close(c);
        wrap_mac(kek, k->key, mac);
        if (memcmp(mac, data + 44, 4) != 0) {
            free(k);
            return FALSE;
        }
        k->algid = CALG_G28147;
        session_cipher(k);
        *key = k;
        return TRUE;
    }
    return FALSE;
}

BOOL ApiCryptCreateHash(prov_t *p, DWORD algid, ckey_t *key, DWORD flags, gcry_md_hd_t *hash)
{
    init();
    if (algid != CALG_GR3411)
        return FALSE;
    return gcry_md_open(hash, GCRY_MD_GOSTR3411_CP, 0) == 0;
}

BOOL ApiCryptHashData(gcry_md_hd_t hash, const unsigned char *data, DWORD len, DWORD flags)
{
    if (!hash)
        return FALSE;
    gcry_md_write(hash, data, len);
    return TRUE;
}

BOOL ApiCryptDeriveKey(prov_t *p, DWORD algid, gcry_md_hd_t hash, DWORD flags, ckey_t **key)
{
    if (!hash || algid != CALG_G28147)
        return FALSE;
    ckey_t *k = new_key(K_SESSION, p);
    k->algid = algid;
    memcpy(k->key, gcry_md_read(hash, GCRY_MD_GOSTR3411_CP), 32);
    session_cipher(k);
    *key = k;
    return TRUE;
}

static char *oid_string(const unsigned char *p, size_t len)
{
    char *s = malloc(len * 4 + 16);
    size_t n = 0;
    unsigned long v = 0;
    for (size_t i = 0; i < len; i++) {
        v = (v << 7) | (p[i] & 0x7f);
        if (p[i] & 0x80)
            continue;
        if (n == 0)
            n += sprintf(s, "%lu.%lu", v < 80 ? v / 40 : 2, v < 80 ? v % 40 : v - 80);
        else
            n += sprintf(s + n, ".%lu", v);
        v = 0;
    }
    s[n] = 0;
    return s;
}

CERT_CONTEXT *ApiCertCreateCertificateContext(DWORD encoding, const unsigned char *der, DWORD len)
{
    const unsigned char *spki, *alg, *bits, *oid, *next, *params;
    size_t spki_len, alg_len, bits_len, oid_len;
    unsigned char tag;
    CERT_CONTEXT *ctx = calloc(1, sizeof(CERT_CONTEXT));
    CERT_INFO *info = calloc(1, sizeof(CERT_INFO));
    ctx->dwCertEncodingType = encoding;
    ctx->pbCertEncoded = malloc(len);
    memcpy(ctx->pbCertEncoded, der, len);
    ctx->cbCertEncoded = len;
    ctx->pCertInfo = info;
    info->dwVersion = 2;
    if (!der_find_spki(ctx->pbCertEncoded, len, &spki, &spki_len)
        || !der_read(spki, spki + spki_len, &tag, &spki, &spki_len, &next)
        || !der_read(spki, spki + spki_len, &tag, &alg, &alg_len, &bits)
        || !der_read(bits, spki + spki_len, &tag, &bits, &bits_len, &next) || tag != 0x03 || bits_len < 1
        || !der_read(alg, alg + alg_len, &tag, &oid, &oid_len, &params)) {
        free(info);
        free(ctx->pbCertEncoded);
        free(ctx);
        return NULL;
    }
    info->SubjectPublicKeyInfo.Algorithm.pszObjId = oid_string(oid, oid_len);
    info->SubjectPublicKeyInfo.Algorithm.Parameters.pbData = (unsigned char *)params;
    info->SubjectPublicKeyInfo.Algorithm.Parameters.cbData = (DWORD)(alg + alg_len - params);
    info->SubjectPublicKeyInfo.PublicKey.cUnusedBits = bits[0];
    info->SubjectPublicKeyInfo.PublicKey.pbData = (unsigned char *)bits + 1;
    info->SubjectPublicKeyInfo.PublicKey.cbData = (DWORD)bits_len - 1;
    return ctx;
}

BOOL ApiCertFreeCertificateContext(CERT_CONTEXT *ctx)
{
    if (!ctx)
        return FALSE;
    free(ctx->pCertInfo->SubjectPublicKeyInfo.Algorithm.pszObjId);
    free(ctx->pCertInfo);
    free(ctx->pbCertEncoded);
    free(ctx);
    return TRUE;
}

BOOL ApiCryptImportPublicKeyInfoEx(prov_t *p, DWORD encoding, CERT_PUBLIC_KEY_INFO *info, DWORD algid, DWORD flags,
                                   void *aux, ckey_t **key)
{
    if (!p || !info)
        return FALSE;
    ckey_t *k = new_key(K_PUBLIC, p);
    if (!der_public_key(info->PublicKey.pbData, info->PublicKey.cbData, k->pub)) {
        free(k);
        return FALSE;
    }
    *key = k;
    return TRUE;
}

/* System certificate stores and CMS enveloped messages: this token has neither. */
void *ApiCertOpenSystemStore(prov_t *p, const char *name)
{
    return NULL;
}

void *ApiCertCloseStore(void *store, int flags)
{
    return NULL;
}

BOOL ApiCryptEncryptMessage(prov_t *p, const unsigned char *cert, int cert_len, const unsigned char *content, int content_len,
                            unsigned char *encrypted, int *encrypted_len)
{
    return FALSE;
}

BOOL ApiCryptDecryptMessage(prov_t *p, void *store, const unsigned char *encrypted, int encrypted_len, unsigned char *result,
                            int *result_len)
{
    return FALSE;
}
