/*
 * Plays online matches between two host processes joined through the same Sala, and follows each
 * from its own screens and output. JugarLosDos and Rondas alternate the two Partida objects one
 * step at a time. This interleaving drives both sides, since each host moves only when a command
 * reaches it. The tests cover a full match, a lone player who gets a fake rival, a rival who
 * leaves mid-match or during the table setup, and a link that is cut and resynchronized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

// El partido online entre dos programas por el servidor de salas, el jugador falso, la desconexion y la resincronizacion.
public class OnlineTests
{
    /// <summary>Los dos juegan a la par hasta que ambos ven el cartel final (o hasta que pase lo que se pida).</summary>
    static Dictionary<Partida, List<string>> JugarLosDos(Partida a, Partida b)
    {
        // A player's final screen is stored once the final sign appears. After that the player is
        // skipped, and the loop ends when both are stored.
        Dictionary<Partida, List<string>> fin = new Dictionary<Partida, List<string>>();
        for (int i = 0; i < 2000 && fin.Count < 2; i++)
            foreach (Partida j in new[] { a, b })
            {
                if (fin.ContainsKey(j)) continue;
                List<string> pantalla = j.Ver();
                if (j.JugarUnPaso(pantalla)) fin[j] = pantalla;
            }
        // On failure, the message carries the last 6000 characters of each output.
        string Cola(Partida j) { string t = j.Salida.ToString(); return t.Substring(Math.Max(0, t.Length - 6000)); }
        Assert.True(fin.Count == 2, "Ana:\n" + Cola(a) + "\nBeto:\n" + Cola(b));
        return fin;
    }

    /// <summary>Cada uno, por turnos, juega una carta si le toca o espera un segundo.</summary>
    static void Rondas(int rondas, params Partida[] jugadores)
    {
        // A player with no card to play is sent `wait 1` instead, so time passes for every host
        // each round.
        for (int i = 0; i < rondas; i++) foreach (Partida j in jugadores) if (!j.JugarUnaCarta(j.Ver())) j.Enviar("wait 1");
    }

    static string[] Marcador(List<string> final)
    {
        // The names and goals on the final sign. Both players must get the same lines in the same
        // order.
        return final.Where(l => l.Contains("Resultado/Goles") || l.Contains("Resultado/Nombre")).ToArray();
    }

    [Fact]
    public void DosJugadoresSeEncuentranYJueganElMismoPartido()
    {
        using (Sala sala = new Sala())
        using (Partida ana = sala.Jugador("Ana", 1))
        {
            // The 50 ms pause starts Ana before Beto.
            Thread.Sleep(50);
            using (Partida beto = sala.Jugador("Beto", 2))
            {
                Dictionary<Partida, List<string>> fin = JugarLosDos(ana, beto);
                Assert.True(Marcador(fin[ana]).SequenceEqual(Marcador(fin[beto])), "Ana:\n" + ana.Salida + "\nBeto:\n" + beto.Salida);
                // Each player must see the other's name, on team A or B, since either side can get
                // either team.
                Assert.Contains(fin[ana], l => System.Text.RegularExpressions.Regex.IsMatch(l, "Resultado/Nombre[AB] \"Beto\""));
                Assert.Contains(fin[beto], l => System.Text.RegularExpressions.Regex.IsMatch(l, "Resultado/Nombre[AB] \"Ana\""));
                foreach (string envio in new[] { "envioInfoPlyr", "envioMazoPlyr", "repartirCartas", "jugarCartas" })
                    Assert.Contains("RoomWrap recibe: " + envio + ",", beto.Salida.ToString());
                // Both outputs must hold the same number of `Gol06` entries.
                Assert.Equal(ana.Salida.ToString().Split("Gol06").Length, beto.Salida.ToString().Split("Gol06").Length);
                foreach (Partida j in new[] { ana, beto })
                {
                    // Volver on the final sign returns each player to the start menu.
                    j.Enviar("click Volver");
                    Assert.Contains(j.Ver(), l => l.StartsWith("[MenuInicio]"));
                }
            }
        }
    }

    [Fact]
    public void SoloTreintaSegundosJuegaContraUnaPersonaFalsa()
    {
        using (Sala sala = new Sala())
        using (Partida ana = sala.Jugador("Ana", 1))
        {
            // Alone in the room, Ana is on team A.
            ana.MiEquipo = "A";
            // At 29 seconds there must be no fake player yet. Three seconds later, at 32, there
            // must be one, with its analytics line.
            ana.Enviar("wait 29");
            Assert.DoesNotContain("FakePlayer", ana.Salida.ToString() + string.Join("\n", ana.Ver()));
            ana.Enviar("wait 3");
            List<string> pantalla = ana.Ver();
            Assert.Contains("Multiplayer/FakePlayer", ana.Salida.ToString());
            Assert.Contains("GameAnalytics: design FakePlayer:Busqueda TimeOut: SetFake Player\n", ana.Salida.ToString());
            // The rival's name is the first quoted text on team B's name line. It must not be
            // empty or one of the listed names.
            string rival = pantalla.First(l => l.Contains("EquipoB/Nombre")).Split('"')[1];
            Assert.DoesNotContain(rival, new[] { "", "PC", "AI", "Tutorial", "Red Team" });
            Assert.Contains(ana.JugarHastaElFinal(), l => l.Contains("Resultado/Volver/Text \"Continuar\""));
        }
    }

    /// <summary>Ana y Beto empiezan el partido y Beto se va a la mitad: Ana ve el cartel de desconexion.</summary>
    static Partida Abandonado(Sala sala, out Partida beto)
    {
        Partida ana = sala.Jugador("Ana", 1);
        Thread.Sleep(50);
        // Twenty rounds take the match past its start. Disposing Beto quits his process, and the
        // 300 ms pause gives Ana's host time to notice.
        beto = sala.Jugador("Beto", 2);
        Rondas(20, ana, beto);
        beto.Dispose();
        Thread.Sleep(300);
        return ana;
    }

    /// <summary>
    /// Each choice on the disconnection sign gets its own room and its own abandoned match: Seguir
    /// plays on to the end, Buscar looks for a new rival, Salir returns to the menu.
    /// </summary>
    [Fact]
    public void SiElOtroSeVaSeSigueContraLaComputadoraSeBuscaOtroOSeSale()
    {
        Partida beto;
        using (Sala sala = new Sala())
        using (Partida ana = Abandonado(sala, out beto))
        {
            // Waits until the Seguir button is enabled, then checks the sign's title.
            List<string> cartel = ana.Esperar(@"Resultado/Seguir \[.*\*$");
            Assert.Contains(cartel, l => l.Contains("Resultado/Titulo \"Se cortó la conexión\""));
            ana.Enviar("click Seguir");
            Assert.Contains(ana.JugarHastaElFinal(), l => l.Contains("Resultado/Volver/Text \"Continuar\""));
        }
        using (Sala sala = new Sala())
        using (Partida ana = Abandonado(sala, out beto))
        {
            ana.Esperar(@"Resultado/Buscar \[.*\*$");
            ana.Enviar("click Buscar");
            Assert.Contains(ana.Ver(), l => l.Contains("PopUpHint/WaitingText"));
            Assert.Contains("Multiplayer/BuscaNuevamente", ana.Salida.ToString());
        }
        using (Sala sala = new Sala())
        using (Partida ana = Abandonado(sala, out beto))
        {
            ana.Esperar(@"Resultado/Salir \[.*\*$");
            ana.Enviar("click Salir");
            Assert.Contains(ana.Ver(), l => l.StartsWith("[MenuInicio]"));
        }
    }

    [Fact]
    public void UnEnlaceQueSeCortaVuelveYSeResincroniza()
    {
        using (Sala sala = new Sala())
        using (Partida ana = sala.Jugador("Ana", 1))
        {
            Thread.Sleep(50);
            using (Partida beto = sala.Jugador("Beto", 2))
            {
                // After 10 rounds, up to 30 half-second steps wait for Ana's clock to show. Beto
                // gets the same time and has his screen read.
                Rondas(10, ana, beto);
                for (int i = 0; i < 30 && !ana.Ver().Any(l => l.Contains("Barra/Reloj/Texto")); i++) { ana.Enviar("wait 0.5"); beto.Enviar("wait 0.5"); beto.Ver(); }
                // Ana's id is the number in the first `alServer` message she sent. Sala.Cortar is
                // given that id.
                string idAna = System.Text.RegularExpressions.Regex.Match(ana.Salida.ToString(), @"RoomWrap envia: alServer,(\d+)").Groups[1].Value;
                sala.Cortar(idAna);
                bool reconectando = false;
                // Up to 30 short steps wait for Ana's screen to show the reconnecting text.
                // Failure shows her last 5000 characters of output.
                for (int i = 0; i < 30 && !reconectando; i++)
                {
                    Thread.Sleep(50);
                    ana.Enviar("wait 0.1");
                    reconectando = ana.Ver().Any(l => l.Contains("Indicacion/Texto \"Reconectando...\""));
                }
                Assert.True(reconectando, ana.Salida.ToString().Substring(Math.Max(0, ana.Salida.Length - 5000)));
                // Ana gets 2 more seconds and Beto 1. Beto's output must then show the paused
                // state.
                ana.Enviar("wait 2");
                ana.Ver();
                Thread.Sleep(300);
                beto.Enviar("wait 1");
                beto.Ver();
                Assert.Contains("ESTADO: pausado", beto.Salida.ToString());
                // Twenty rounds after the link returns: Ana must have sent `NumeroSincro`. Beto's
                // output after receiving it must show cards both received and sent, and a
                // connected state after the paused one.
                Rondas(20, ana, beto);
                Assert.Contains("RoomWrap envia: NumeroSincro,", ana.Salida.ToString());
                string trasSincro = beto.Salida.ToString().Split("RoomWrap recibe: NumeroSincro,")[1];
                Assert.Contains("ESTADO: conectado", beto.Salida.ToString().Split("ESTADO: pausado")[1]);
                Assert.Contains("RoomWrap recibe: jugarCartas,", trasSincro);
                Assert.Contains("RoomWrap envia: jugarCartas,", trasSincro);
            }
        }
    }

    [Fact]
    public void SiSeVaEnElArmadoDeLaMesaLaPartidaSigueSinEl()
    {
        using (Sala sala = new Sala())
        using (Partida ana = sala.Jugador("Ana", 1))
        {
            Thread.Sleep(50);
            // Beto is not in a `using`: he is disposed by hand mid-setup. The alternating short
            // waits and sleeps let both hosts go through part of the table setup first.
            Partida beto = sala.Jugador("Beto", 2);
            Thread.Sleep(300);
            ana.Enviar("wait 0.1");
            ana.Ver();
            Thread.Sleep(200);
            beto.Enviar("wait 0.1");
            beto.Ver();
            Thread.Sleep(200);
            ana.Enviar("wait 0.1");
            ana.Ver();
            beto.Dispose();
            // Ana had already sent her player info when Beto left. After Seguir she must still get
            // a hand, with her name on team A.
            Assert.Contains("RoomWrap envia: envioInfoPlyr,", ana.Salida.ToString());
            ana.Esperar(@"Resultado/Seguir \[.*\*$");
            ana.Enviar("click Seguir");
            ana.MiEquipo = "A";
            Assert.Contains(ana.Esperar(@"Mano/Lugar\d/\d+ \["), l => l.Contains("EquipoA/Nombre \"Ana\""));
        }
    }
}
