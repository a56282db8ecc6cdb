# Stand-in for the app host's HTTPS: serves stubs/apphost over TLS with Python's own web server and
# this folder's self-signed certificate for 127.0.0.1, which the app trusts through
# SSL_CERT_DIR=stubs/https. Run from the project's root: python3 stubs/https/serve.py PORT
import functools, http.server, ssl, sys

context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain("stubs/https/cert.pem", "stubs/https/key.pem")
handler = functools.partial(http.server.SimpleHTTPRequestHandler, directory="stubs/apphost")
server = http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), handler)
server.socket = context.wrap_socket(server.socket, server_side=True)
server.serve_forever()
