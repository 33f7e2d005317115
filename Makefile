STUBS = stubs/bin/regedit.exe stubs/bin/libMAPI32.DLL.so

.PHONY: build run test

build: $(STUBS)
	dotnet build src

stubs/bin/regedit.exe: stubs/regedit.cs
	mkdir -p stubs/bin
	mcs -out:$@ $<

stubs/bin/libMAPI32.DLL.so: stubs/mapi32.c
	mkdir -p stubs/bin
	gcc -shared -fPIC -o $@ $<

# Started from stubs/bin, so that regedit.exe is in the working directory and the MAPI32
# stand-in on LD_LIBRARY_PATH; outbox.txt lands there.
run: build
	cd stubs/bin && LD_LIBRARY_PATH=. mono ../../src/bin/Debug/net48/PhotoLineSolver.exe

# xunit runs the tests from a shadow copy, where Mono finds the MAPI32 stand-in only on LD_LIBRARY_PATH.
test: $(STUBS)
	LD_LIBRARY_PATH=$(CURDIR)/stubs/bin xvfb-run -a dotnet test tests
