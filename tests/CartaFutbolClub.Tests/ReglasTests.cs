/*
 * Exercises the match rules directly against the game classes in this process: deck contents, who
 * wins a play, which arrows can be played, what the computer plays, turn and clock rotation, and
 * saved preferences. Each test builds a fresh rule object, feeds it through setters and then reads
 * the getters, so the order of the set calls is part of what is tested. The feint test depends on
 * that order because the attacker sends two cards into one play. One shared Mazo serves as the
 * card catalogue, and Carta finds card indices in it by move and strength instead of hard-coding
 * them. The class is in the "Motor" collection, which keeps it from running in parallel with
 * TiendaEnProcesoTests; both set the global PlayerPrefs.Folder.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

// Las reglas en que descansa el partido: el mazo, quien gana una jugada, que flechas se pueden jugar,
// que juega la computadora, los turnos y el reloj, y las preferencias guardadas.
[Collection("Motor")]
public class ReglasTests
{
    /// <summary>
    /// Shared by Carta and every test, which only call its getters.
    /// </summary>
    static readonly Mazo mazo = new Mazo();

    /// <summary>
    /// Scans the deck and returns the index of the first normal card that shows the move on face 0
    /// or face 1. The strength is read from the matching face, and face 0 is checked first. For
    /// example, Carta("Pase", 5) stops at the first normal card with Pase and 5 on the same face.
    /// If nothing matches it throws with the pair in the message, so a wrong lookup fails the test
    /// at that point.
    /// </summary>
    static int Carta(string forma, int fuerza)
    {
        for (int i = 0; i < mazo.getLargoDeLista(); i++)
            if (mazo.getTipoCarta(i) == "isNormal" && (mazo.getForma1(i, 0) == forma || mazo.getForma1(i, 1) == forma)
                && mazo.getFuerza(i, mazo.getForma1(i, 0) == forma ? 0 : 1) == fuerza) return i;
        throw new ArgumentException(forma + " " + fuerza);
    }

    [Fact]
    public void ElMazoTieneEspecialesComodinesNormalesYSuerte()
    {
        int especiales = 0, comodines = 0, normales = 0, suerte = 0;
        for (int i = 0; i < mazo.getLargoDeLista(); i++)
        {
            // A card's id equals its position in the list, so tests can pass indices where ids are
            // expected.
            Assert.Equal(i, mazo.getIdCarta(i));
            switch (mazo.getTipoCarta(i))
            {
                // Every special card carries Tapada on face 3.
                case "isEspecial": especiales++; Assert.Equal("Tapada", mazo.getForma1(i, 3)); break;
                case "isComodin": comodines++; break;
                case "isNormal": normales++; break;
                case "isSuerte": suerte++; break;
            }
        }
        // The type counts are 38 + 6 + 18 + 8 = 70. The switch has no default branch, so a card of
        // any other type would go uncounted.
        Assert.Equal(new[] { 38, 6, 18, 8 }, new[] { especiales, comodines, normales, suerte });
        Assert.Equal("Offside", mazo.getForma1(0, 0));
        Assert.Equal(16, mazo.getIdFromFormaEsp("Roja"));
        // An unknown special name returns 100 rather than throwing.
        Assert.Equal(100, mazo.getIdFromFormaEsp("NoExiste"));
        // Las normales van de a pares: el ataque 5 defiende 6, el 6 defiende 5.
        int pase5 = Carta("Pase", 5);
        // Face 1 is the defending side: the Pase 5 card defends with Intercepta at 6.
        Assert.Equal(6, mazo.getFuerza(pase5, 1));
        Assert.Equal("Intercepta", mazo.getForma2(pase5, 1));
        Assert.Equal(5, mazo.getFuerza(Carta("Pase", 6), 1));
        Assert.Equal(1, mazo.getFuerza(pase5, 3));
    }

    /// <summary>
    /// Builds a play with one attacking card from EquipoA and one defending card from EquipoB. The
    /// attacker is always set first, and the results are read only after both sides are recorded.
    /// </summary>
    static ResultadoCartas Jugada(string ataque, int fa, string tipoA, string defensa, int fd, string tipoD)
    {
        ResultadoCartas r = new ResultadoCartas();
        r.setReciboDeAtacante(ataque, fa, tipoA, 1, "EquipoA");
        r.setReciboDeDefensa(defensa, fd, tipoD, 2, "EquipoB");
        return r;
    }

    /// <summary>
    /// The rows trace the rule. On strength, Pase 7 beats Intercepta 5 and Barrida 8 beats Gambeta
    /// 5. On a tie the move decides: a 7-7 Pase/Intercepta tie goes to the defence, a 6-6
    /// Gambeta/Barrida tie goes to the attack and is reported as Foul, a 9-9 Tiro/Atajada tie goes
    /// to the defence as Suerte, and Tapada against Tapada goes to the attack.
    /// </summary>
    [Theory]
    [InlineData("Pase", 7, "Intercepta", 5, "Pase", true)]
    [InlineData("Gambeta", 5, "Barrida", 8, "Barrida", false)]
    [InlineData("Pase", 7, "Intercepta", 7, "Intercepta", false)]
    [InlineData("Gambeta", 6, "Barrida", 6, "Foul", true)]
    [InlineData("Tiro", 9, "Atajada", 9, "Suerte", false)]
    [InlineData("Tapada", 0, "Tapada", 0, "Tapada", true)]
    public void GanaLaFuerzaYElEmpateDependeDeLaJugada(string ataque, int fa, string defensa, int fd, string ganadora, bool ganaAtaque)
    {
        ResultadoCartas r = Jugada(ataque, fa, "isNormal", defensa, fd, "isNormal");
        Assert.Equal(ganadora, r.getCartaGanadora());
        Assert.Equal(ganaAtaque, r.getIfGanaAtaque());
        // The team name follows the flag, because Jugada always makes EquipoA the attacker.
        Assert.Equal(ganaAtaque ? "EquipoA" : "EquipoB", r.getEquipoGanador());
    }

    [Fact]
    public void LasEspecialesDeDefensaGananOCedenLaJugada()
    {
        // A defending Offside wins even against a 9 pass, while a defending Foul against a dribble
        // gives the play to the attacker.
        Assert.Equal("Offside", Jugada("Pase", 9, "isNormal", "Offside", 0, "isEspecial").getCartaGanadora());
        Assert.False(Jugada("Pase", 9, "isNormal", "Offside", 0, "isEspecial").getIfGanaAtaque());
        Assert.True(Jugada("Gambeta", 5, "isNormal", "Foul", 0, "isEspecial").getIfGanaAtaque());
        // La presion le resta al pase del atacante.
        ResultadoCartas presion = Jugada("Pase", 7, "isNormal", "Presion", -1, "isEspecial");
        // This second defence call adds the normal card after Presion. The pass drops from 7 to 6,
        // which ties the 6 Intercepta, and a Pase/Intercepta tie goes to the defence as in the
        // theory rows.
        presion.setReciboDeDefensa("Intercepta", 6, "isNormal", 3, "EquipoB");
        Assert.Equal("Intercepta", presion.getCartaGanadora());
        // Entre especiales el Fair Play le da la jugada al atacante y el Siga del atacante gana.
        Assert.True(Jugada("Siga", 0, "isEspecial", "Tapada", 0, "isNormal").getIfGanaAtaque());
        ResultadoCartas simulaSiga = Jugada("Simula", 0, "isEspecial", "Siga", 0, "isEspecial");
        // In Simula against Siga the winner is reported under the combined name SigaxSimula, and
        // the attack still wins.
        Assert.Equal("SigaxSimula", simulaSiga.getCartaGanadora());
        Assert.True(simulaSiga.getIfGanaAtaque());
    }

    [Fact]
    public void ElAmagueTapaLaDefensaQueNoCorresponde()
    {
        // Both attacker calls land in the same play. Barrida does not answer a pass, so after the
        // feint the Barrida 9 is covered and Pase 6 wins despite its lower strength. The special
        // attack strength reads 0.
        ResultadoCartas r = new ResultadoCartas();
        r.setReciboDeAtacante("Amague", 0, "isEspecial", 1, "EquipoA");
        r.setReciboDeAtacante("Pase", 6, "isNormal", 2, "EquipoA");
        r.setReciboDeDefensa("Barrida", 9, "isNormal", 3, "EquipoB");
        Assert.Equal("Pase", r.getCartaGanadora());
        Assert.Equal(0, r.getFuerzaEspecialAtaque());
        // Tras el amague el atacante puede seguir con una especial: la defensa igual queda tapada.
        ResultadoCartas sinNormal = new ResultadoCartas();
        // Here the defence arrives between the feint and the attacker's second special. The result
        // is read only after all three calls, and Canio wins.
        sinNormal.setReciboDeAtacante("Amague", 0, "isEspecial", 1, "EquipoA");
        sinNormal.setReciboDeDefensa("Offside", 0, "isEspecial", 3, "EquipoB");
        sinNormal.setReciboDeAtacante("Canio", 0, "isEspecial", 2, "EquipoA");
        Assert.Equal("Canio", sinNormal.getCartaGanadora());
        Assert.True(sinNormal.getIfGanaAtaque());
    }

    /// <summary>
    /// Wraps getIfFlechaJugable on a fresh JugadasPosibles. The player is "a" when ataco is true
    /// and "d" otherwise, checked against the fixed attacker "a" and defender "d". descarte takes
    /// the stage string, situacion the move being answered and fase the phase number.
    /// </summary>
    static bool Jugable(string forma, string tipo, bool ataco, string descarte, string situacion, int fase)
    {
        JugadasPosibles jp = new JugadasPosibles();
        jp.setSituacionActual(situacion);
        return jp.getIfFlechaJugable(forma, tipo, ataco ? "a" : "d", descarte, "a", "d", fase);
    }

    [Fact]
    public void LasFlechasSeHabilitanSegunElTurnoLaSituacionYLaFase()
    {
        Assert.True(Jugable("Pase", "isNormal", true, "ataque", "", 1));
        // A shot is refused in phase 1 and accepted in phase 4.
        Assert.False(Jugable("Tiro", "isNormal", true, "ataque", "", 1));
        Assert.True(Jugable("Tiro", "isNormal", true, "ataque", "", 4));
        // After a PaseAlto situation the dribble is refused.
        Assert.False(Jugable("Gambeta", "isNormal", true, "ataque", "PaseAlto", 1));
        // During the defiende stage the attacker cannot play a normal attack card.
        Assert.False(Jugable("Pase", "isNormal", true, "defiende", "", 1));
        Assert.True(Jugable("Tapada", "isNormal", true, "ataque", "", 1));
        // The defender must answer the move: Intercepta answers Pase and Barrida answers Gambeta.
        // Offside likewise answers a pass but not a dribble, and Tapada is accepted against a
        // pass.
        Assert.True(Jugable("Intercepta", "isNormal", false, "defiende", "Pase", 1));
        Assert.False(Jugable("Barrida", "isNormal", false, "defiende", "Pase", 1));
        Assert.True(Jugable("Barrida", "isNormal", false, "defiende", "Gambeta", 1));
        Assert.True(Jugable("Tapada", "isNormal", false, "defiende", "Pase", 1));
        Assert.True(Jugable("Offside", "isEspecial", false, "defiende", "Pase", 1));
        Assert.False(Jugable("Offside", "isEspecial", false, "defiende", "Gambeta", 1));
        // Simula is refused in phase 2 and accepted in phase 3.
        Assert.True(Jugable("Simula", "isEspecial", true, "ataque", "", 3));
        Assert.False(Jugable("Simula", "isEspecial", true, "ataque", "", 2));
        Assert.True(Jugable("Mano", "isEspecial", true, "retrucaAtaque", "Intercepta", 2));
        JugadasPosibles ajeno = new JugadasPosibles();
        // An id that is neither the attacker "a" nor the defender "d" can play nothing.
        Assert.False(ajeno.getIfFlechaJugable("Pase", "isNormal", "otro", "ataque", "a", "d", 1));
    }

    [Fact]
    public void LaComputadoraAtacaConLaGambetaYDefiendeConLoJusto()
    {
        JugadorAI ataca = new JugadorAI();
        // Attacking in phase 1 with Pase 6, Gambeta 9 and Tiro 10, the computer chooses the
        // Gambeta as option 0.
        foreach (int c in new[] { Carta("Pase", 6), Carta("Gambeta", 9), Carta("Tiro", 10) }) ataca.setCartasEnMano(c);
        Assert.True(ataca.getCartaAJugar("ia", "ataque", "ia", "yo", 1, false));
        Assert.Equal(Carta("Gambeta", 9), ataca.getCartaElegida());
        Assert.Equal(0, ataca.getOpcionElegida());

        JugadorAI tira = new JugadorAI();
        foreach (int c in new[] { Carta("Pase", 6), Carta("Tiro", 8), Carta("Tiro", 10) }) tira.setCartasEnMano(c);
        // In phase 4, with two shots in hand, it takes the stronger Tiro 10.
        Assert.True(tira.getCartaAJugar("ia", "ataque", "ia", "yo", 4, false));
        Assert.Equal(Carta("Tiro", 10), tira.getCartaElegida());

        JugadorAI defiende = new JugadorAI();
        foreach (int c in new[] { Carta("Intercepta", 10), Carta("Intercepta", 8), Carta("Barrida", 9) }) defiende.setCartasEnMano(c);
        defiende.setSituacionActual("Pase");
        defiende.setFuerzaJugadaAtacante(7);
        // Against a 7 pass it passes over Intercepta 10 and plays Intercepta 8, the lowest
        // Intercepta above 7, as option 1.
        Assert.True(defiende.getCartaAJugar("ia", "defiende", "yo", "ia", 1, false));
        Assert.Equal(Carta("Intercepta", 8), defiende.getCartaElegida());
        Assert.Equal(1, defiende.getOpcionElegida());

        JugadorAI sancionado = new JugadorAI();
        sancionado.setCartasEnMano(Carta("Pase", 6));
        // With the last argument true and only a Pase in hand, the chosen option is 3.
        Assert.True(sancionado.getCartaAJugar("ia", "ataque", "ia", "yo", 1, true));
        Assert.Equal(3, sancionado.getOpcionElegida());
    }

    [Fact]
    public void LosTurnosSeAlternanYElRelojPasaTerciosYTiempos()
    {
        TiemposYTurnos t = new TiemposYTurnos();
        t.setAgregarJugadoresAOrden("b");
        t.setAgregarJugadoresAOrden("a");
        // The players are added as b then a and sorted before the first turn. With initial turn 1,
        // b attacks first, and setProximoTurno swaps the two roles while the initial turn stays 1.
        t.setOrdenarJugadores();
        t.setTurnoInicial(1);
        Assert.Equal("b", t.getIDTurnoAtaca());
        Assert.Equal("a", t.getIDdefiende());
        t.setProximoTurno();
        Assert.Equal("a", t.getIDTurnoAtaca());
        Assert.Equal("b", t.getIDdefiende());
        Assert.Equal(1, t.getTurnoInicial());
        t.setSumaFase(3);
        // The phase returns to 1 after having been raised by 3.
        t.setResetFaseAUno();
        Assert.Equal(1, t.getFase());
        t.setNuevoTercioyTiempo();
        // Each call advances the third. Traced from a new object, two calls reach third 3 of half
        // 1, and a third call wraps to third 1 of half 2.
        t.setNuevoTercioyTiempo();
        Assert.Equal(new[] { 3, 1 }, new[] { t.getTercio(), t.getTiempo() });
        t.setNuevoTercioyTiempo();
        Assert.Equal(new[] { 1, 2 }, new[] { t.getTercio(), t.getTiempo() });
    }

    [Fact]
    public void UnaPreferenciaSeLeeEnSuFormaNuevaYEnElRegistroViejo()
    {
        // A new empty folder makes sure nivelTerminado is absent when the test starts.
        PlayerPrefs.Folder = Path.Combine(Path.GetTempPath(), "cfc-prefs-" + Guid.NewGuid());
        HabilitarBotonesPlayer h = new HabilitarBotonesPlayer();
        Assert.False(h.getChequearPrefExiste("nivelTerminado"));
        h.setEscribirPreferencias("TutoRealizado", "ok");
        Assert.StartsWith("s:", PlayerPrefs.GetString("TutoRealizado"));
        // New values are stored with an "s:" prefix. getStringPreferencias takes no key: here it
        // returns the value of the key last passed to getChequearPrefExiste, so the check has to
        // come before the read.
        Assert.True(h.getChequearPrefExiste("TutoRealizado"));
        Assert.Equal("ok", h.getStringPreferencias());

        MemoryStream viejo = new MemoryStream();
        // Builds a value in the older binary layout, with leaveOpen true so viejo can still be
        // read after the writer is disposed. It is stored base64-encoded with no "s:" prefix, and
        // the reader still recognises it and returns the string written last.
        using (BinaryWriter w = new BinaryWriter(viejo, Encoding.UTF8, true))
        {
            w.Write(new byte[17]);
            w.Write((byte)6);
            w.Write(1);
            w.Write("7");
        }
        PlayerPrefs.SetString("nivelTerminado", Convert.ToBase64String(viejo.ToArray()));
        Assert.True(h.getChequearPrefExiste("nivelTerminado"));
        Assert.Equal("7", h.getStringPreferencias());
    }
}
