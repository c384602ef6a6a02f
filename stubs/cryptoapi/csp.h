/*
 * Stand-in for the GOST crypto provider with its hardware token (the native cryptoapi.so that
 * Evvetia.Crypto.Gost imports), which these machines lack. It keeps a software token: containers,
 * each a folder with a certificate, a private key and the hash of a PIN, under the folder that the
 * environment variable CSP_STANDIN_TOKEN_DIR names. The cryptography is real, from libgcrypt:
 * GOST 28147-89 (CFB, CryptoPro key meshing) for data, GOST R 34.11-94 (CryptoPro) for hashes,
 * key agreement on the GOST R 34.10 curve CryptoPro-A. Its key blobs are of its own format.
 */
#ifndef CSP_STANDIN_H
#define CSP_STANDIN_H

#include <gcrypt.h>
#include <stddef.h>
#include <stdint.h>

#define CURVE "GOST2001-CryptoPro-A"
#define PROVIDER_NAME "Software Token Stand-in CSP"
#define PROVIDER_TYPE 80

/* A growable byte buffer. */
typedef struct {
    unsigned char *data;
    size_t len, cap;
} buf_t;

void buf_put(buf_t *b, const void *data, size_t len);
void buf_tlv(buf_t *out, unsigned char tag, const buf_t *content);
void buf_free(buf_t *b);

/* d (big-endian, 32 bytes) -> public point, little-endian x || y (64 bytes). */
int ec_public(const unsigned char d[32], unsigned char pub[64]);
/* shared = GOSTR3411-CP(le(x) || le(y)) of d * Q. */
int ec_agree(const unsigned char d[32], const unsigned char pub[64], unsigned char shared[32]);
/* A new private key. */
void ec_generate(unsigned char d[32]);
/* Signs the digest: s || r, big-endian. */
int ec_sign(const unsigned char d[32], const unsigned char digest[32], unsigned char sig[64]);

void gost_hash(int algo, const void *data, size_t len, unsigned char out[32]);

/* One TLV at p: its tag, content and the position after it. */
int der_read(const unsigned char *p, const unsigned char *end, unsigned char *tag,
             const unsigned char **content, size_t *len, const unsigned char **next);

/* The SubjectPublicKeyInfo of a certificate: a pointer into der and its length. */
int der_find_spki(const unsigned char *der, size_t len, const unsigned char **spki, size_t *spki_len);
/* The 64-byte public key out of a CERT_PUBLIC_KEY_INFO bit string (an OCTET STRING of x || y). */
int der_public_key(const unsigned char *bits, size_t len, unsigned char pub[64]);

#endif
