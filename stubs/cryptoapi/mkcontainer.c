/*
 * Makes a container of the stand-in token (see csp.h): a private key on the GOST curve, a
 * self-signed GOST R 34.10-2012 certificate with the given common name, valid from now for the
 * given number of days (negative: already expired), and the hash of its PIN.
 * usage: csp-standin-mkcontainer <token folder> <container> <pin> <common name> <days>
 */
#include "csp.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

static void tlv(buf_t *out, unsigned char tag, const void *data, size_t len)
{
    buf_t c = {(unsigned char *)data, len, len};
    buf_tlv(out, tag, &c);
}

static void wrap(buf_t *out, unsigned char tag, buf_t *content)
{
    buf_tlv(out, tag, content);
    buf_free(content);
}

static void oid(buf_t *out, const char *dotted)
{
    unsigned char enc[32];
    size_t n = 0;
    unsigned long parts[16] = {0};
    int count = 0;
    for (const char *p = dotted; *p; p++) {
        parts[count++] = strtoul(p, (char **)&p, 10);
        if (!*p)
            break;
    }
    enc[n++] = (unsigned char)(parts[0] * 40 + parts[1]);
    for (int i = 2; i < count; i++) {
        unsigned char tmp[8];
        int t = 0;
        unsigned long v = parts[i];
        do {
            tmp[t++] = v & 0x7f;
            v >>= 7;
        } while (v);
        while (t--)
            enc[n++] = tmp[t] | (t ? 0x80 : 0);
    }
    tlv(out, 0x06, enc, n);
}

static void name(buf_t *out, const char *cn)
{
    buf_t atv = {0}, set = {0}, seq = {0};
    oid(&atv, "2.5.4.3");
    tlv(&atv, 0x0C, cn, strlen(cn));
    wrap(&set, 0x30, &atv);
    wrap(&seq, 0x31, &set);
    wrap(out, 0x30, &seq);
}

static void utc_time(buf_t *out, time_t t)
{
    char s[16];
    strftime(s, sizeof s, "%y%m%d%H%M%SZ", gmtime(&t));
    tlv(out, 0x17, s, strlen(s));
}

static void write_file(const char *dir, const char *file, const void *data, size_t len)
{
    char path[2048];
    snprintf(path, sizeof path, "%s/%s", dir, file);
    FILE *f = fopen(path, "wb");
    if (!f || fwrite(data, 1, len, f) != len) {
        perror(path);
        exit(1);
    }
    fclose(f);
}

int main(int argc, char **argv)
{
    if (argc != 6) {
        fprintf(stderr, "usage: %s <token folder> <container> <pin> <common name> <days>\n", argv[0]);
        return 2;
    }
    gcry_check_version(NULL);
    gcry_control(GCRYCTL_DISABLE_SECMEM, 0);
    gcry_control(GCRYCTL_INITIALIZATION_FINISHED, 0);

    char dir[2048];
    snprintf(dir, sizeof dir, "%s/%s", argv[1], argv[2]);
    mkdir(argv[1], 0700);
    mkdir(dir, 0700);

    unsigned char d[32], pub[64], serial[16];
    ec_generate(d);
    ec_public(d, pub);
    gcry_create_nonce(serial, sizeof serial);
    serial[0] &= 0x7f;
    time_t now = time(NULL), days = atol(argv[5]);
    time_t from = days < 0 ? now + days * 86400 - 86400 : now - 3600, to = now + days * 86400;

    buf_t sigalg = {0}, alg = {0};
    oid(&sigalg, "1.2.643.7.1.1.3.2");
    wrap(&alg, 0x30, &sigalg);

    buf_t tbs = {0}, version = {0}, validity = {0}, spki = {0}, keyalg = {0}, params = {0}, bits = {0};
    tlv(&version, 0x02, "\x02", 1);
    wrap(&tbs, 0xA0, &version);
    tlv(&tbs, 0x02, serial, sizeof serial);
    buf_put(&tbs, alg.data, alg.len);
    name(&tbs, argv[4]);
    utc_time(&validity, from);
    utc_time(&validity, to);
    wrap(&tbs, 0x30, &validity);
    name(&tbs, argv[4]);
    oid(&params, "1.2.643.2.2.35.1");
    oid(&params, "1.2.643.7.1.1.2.2");
    oid(&keyalg, "1.2.643.7.1.1.1.1");
    wrap(&keyalg, 0x30, &params);
    wrap(&spki, 0x30, &keyalg);
    buf_put(&bits, "\x00", 1);
    tlv(&bits, 0x04, pub, sizeof pub);
    wrap(&spki, 0x03, &bits);
    wrap(&tbs, 0x30, &spki);
    buf_t tbs_seq = {0};
    wrap(&tbs_seq, 0x30, &tbs);

    unsigned char digest[32], sig[65];
    gost_hash(GCRY_MD_STRIBOG256, tbs_seq.data, tbs_seq.len, digest);
    sig[0] = 0;
    if (!ec_sign(d, digest, sig + 1)) {
        fprintf(stderr, "signing failed\n");
        return 1;
    }
    buf_t cert = {0}, body = {0};
    buf_put(&body, tbs_seq.data, tbs_seq.len);
    buf_put(&body, alg.data, alg.len);
    tlv(&body, 0x03, sig, sizeof sig);
    wrap(&cert, 0x30, &body);

    char hex[65];
    unsigned char pin_digest[32];
    gost_hash(GCRY_MD_GOSTR3411_CP, argv[3], strlen(argv[3]), pin_digest);
    for (int i = 0; i < 32; i++)
        sprintf(hex + 2 * i, "%02x", pin_digest[i]);

    write_file(dir, "certificate.cer", cert.data, cert.len);
    write_file(dir, "private.key", d, sizeof d);
    write_file(dir, "pin.hash", hex, 64);
    printf("%s\n", dir);
    return 0;
}
