#!/bin/sh
# A small experience manager for trying the game (a stand-in for a real one): it sends a few
# commands, reads each answer, writes it to its standard error and exits.
for command in "start Clap(Bob)" "start Dance(Alice)" "start Attack(Bob, Alice)" "start Cast(Alice, Bob, nocolour)"
do
    echo "$command"
    read -r answer
    echo "$answer" >&2
done
