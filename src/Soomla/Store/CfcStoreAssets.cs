namespace Soomla.Store
{
    public class CfcStoreAssets : IStoreAssets
    {
        /**
         * Static Final Members
         */
        public const string CFC_CURRENCY_ITEM_ID = "currency_cfc";

		public const string ROJA_STORE_ID 				= "com.bradavio.cartafutbolclub.tarjetaroja";
		public const string SUPER_DEFENSA_ID 			= "com.bradavio.cartafutbolclub.superdefensa";
		public const string CANITO_ID 					= "com.bradavio.cartafutbolclub.canito";
		public const string APILADA_ID 					= "com.bradavio.cartafutbolclub.apilada";
		public const string ARQUERO_ADELANTADO_AMATEUR_ID = "com.bradavio.cartafutbolclub.arqueroadelantadoamateur";							
		public const string ARQUERO_ADELANTADO_PRO_ID 	= "com.bradavio.cartafutbolclub.arqueroadelantadopro";						
		public const string DT_ESTUDIOSO_ID 			= "com.bradavio.cartafutbolclub.dtestudioso";
		public const string ARQUERO_HACE_TIEMPO_ID 		= "com.bradavio.cartafutbolclub.arquerohacetiempo";
		public const string CABEZAZO_ID 				= "com.bradavio.cartafutbolclub.cabezazo";
		public const string JUGADA_PARADA_ID 			= "com.bradavio.cartafutbolclub.jugadapreparada";
		public const string LA_SACA_EN_LA_LINEA_ID 		= "com.bradavio.cartafutbolclub.lasacaenlalinea";		
		public const string PRESION_PRO_ID 				= "com.bradavio.cartafutbolclub.presionpro";
		public const string PISADA_ID 					= "com.bradavio.cartafutbolclub.pisada";
		public const string FOUL_RAPIDO_ID 				= "com.bradavio.cartafutbolclub.foulrapido";
		public const string AUTOPASE_ID 				= "com.bradavio.cartafutbolclub.autopase";
		public const string AS_BAJO_EL_ARCO_ID 			= "com.bradavio.cartafutbolclub.asbajoelarco";
		public const string LA_DEJA_PASAR_ID 			= "com.bradavio.cartafutbolclub.ladejapasar";
		public const string SOMBRERITO_ID 				= "com.bradavio.cartafutbolclub.sombrerito";
		public const string FAIR_PLAY_ID 				= "com.bradavio.cartafutbolclub.fairplay";
		public const string PASE_ALTO_ID 				= "com.bradavio.cartafutbolclub.pasealto";
		public const string DEFENSOR_TIEMPISTA_ID 		= "com.bradavio.cartafutbolclub.defensortiempista";
		public const string OFFISDE_ID 					= "com.bradavio.cartafutbolclub.offside";
		public const string BOMBAZO_ID 					= "com.bradavio.cartafutbolclub.bombazo";	
		public const string SIMULA_ID 					= "com.bradavio.cartafutbolclub.simula";
		public const string PASE_PROFUNDO_ID 			= "com.bradavio.cartafutbolclub.paseprofundo";
		public const string SIGA_SIGA_ID 				= "com.bradavio.cartafutbolclub.sigasiga";
		public const string FOUL_ID 					= "com.bradavio.cartafutbolclub.foul";
		public const string MANO_ID 					= "com.bradavio.cartafutbolclub.mano";
		public const string TARJETA_AMARILLA_ID 		= "com.bradavio.cartafutbolclub.tarjetaamarilla";
		public const string CAMBIO_ID 					= "com.bradavio.cartafutbolclub.cambio";	
		public const string AMAGUE_ID 					= "com.bradavio.cartafutbolclub.amague";
		public const string PRESION_ID 					= "com.bradavio.cartafutbolclub.presion";
		public const string TAQUITO_ID 					= "com.bradavio.cartafutbolclub.taquito";
		public const string PARED_ID 					= "com.bradavio.cartafutbolclub.pared";
		public const string PACK_RUIBAL_ID 				= "com.bradavio.cartafutbolclub.ruibal";
		public const string PACK_ARBITRO_RIGUROSO_I_ID 	= "com.bradavio.cartafutbolclub.arbitro_riguroso_1";
		public const string PACK_ARBITRO_RIGUROSO_II_ID = "com.bradavio.cartafutbolclub.arbitro_riguroso_2";
		public const string PACK_JOGO_BONITO_I_ID = "com.bradavio.cartafutbolclub.jogo_bonito_1";
		public const string PACK_JOGO_BONITO_II_ID = "com.bradavio.cartafutbolclub.jogo_bonito_2";
		public const string PACK_JOGO_BONITO_III_ID = "com.bradavio.cartafutbolclub.jogo_bonito_3";
		public const string PACK_JUEGO_TACTICO_I_ID = "com.bradavio.cartafutbolclub.juego_tactico_1";
		public const string PACK_JUEGO_TACTICO_II_ID = "com.bradavio.cartafutbolclub.juego_tactico_2";
		public const string PACK_ARQUERO_MARAVILLA_ID = "com.bradavio.cartafutbolclub.arquero_maravilla";
		public const string PACK_DEFENSOR_AGUERRIDO_ID = "com.bradavio.cartafutbolclub.defensor_aguerrido";
		public const string PACK_GOLEADOR_LEGENDARIO_ID = "com.bradavio.cartafutbolclub.goleador_legendario";
		public const string PACK_LAS_INVENSIBLES_ID	= "com.bradavio.cartafutbolclub.las_invencibles";
		public const string PACK_LAS_AMATEURS_ID = "com.bradavio.cartafutbolclub.las_amateurs";
		public const string PACK_LAS_PROFESIONALES_ID = "com.bradavio.cartafutbolclub.las_profesionales";
		
		public const string PACK_ANTIFOULEROS_ID = "com.bradavio.cartafutbolclub.anti_fouleros";
		public const string PACK_JUEGO_AEREO_ID = "com.bradavio.cartafutbolclub.juego_aereo";

        public static VirtualGood CARTA_ROJA = new LifetimeVG(
				"Carta tarjeta roja", 						// Name
				"Descripción de carta...", // Description
				"Roja",						// Item id
				new PurchaseWithMarket(ROJA_STORE_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood CARTA_SUPER_DEFENSA = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"SuperDef",						// Item id
			new PurchaseWithMarket(SUPER_DEFENSA_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood CANITO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Canio",						// Item id
			new PurchaseWithMarket(CANITO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood APILADA = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Apilada",						// Item id
			new PurchaseWithMarket(APILADA_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood ARQUERO_ADELANTADO_AMATEUR = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"ArqAdelantadoA",						// Item id
			new PurchaseWithMarket(ARQUERO_ADELANTADO_AMATEUR_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood ARQUERO_ADELANTADO_PRO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"ArqAdelantadoP",						// Item id
			new PurchaseWithMarket(ARQUERO_ADELANTADO_PRO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood DT_ESTUDIOSO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Estudioso",						// Item id
			new PurchaseWithMarket(DT_ESTUDIOSO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood ARQUERO_HACE_TIEMPO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"ArqTiempo",						// Item id
			new PurchaseWithMarket(ARQUERO_HACE_TIEMPO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood CABEZAZO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Cabezazo",						// Item id
			new PurchaseWithMarket(CABEZAZO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood JUGADA_PARADA = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"JugadaPrep",						// Item id
			new PurchaseWithMarket(JUGADA_PARADA_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood LA_SACA_EN_LA_LINEA = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"DesdeLinea",						// Item id
			new PurchaseWithMarket(LA_SACA_EN_LA_LINEA_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PRESION_PRO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"PresionP",						// Item id
			new PurchaseWithMarket(PRESION_PRO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PISADA = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Pisada",						// Item id
			new PurchaseWithMarket(PISADA_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood FOUL_RAPIDO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"FoulRapido",						// Item id
			new PurchaseWithMarket(FOUL_RAPIDO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood AUTOPASE = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"AutoPase",						// Item id
			new PurchaseWithMarket(AUTOPASE_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood AS_BAJO_EL_ARCO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"AsPalos",						// Item id
			new PurchaseWithMarket(AS_BAJO_EL_ARCO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood LA_DEJA_PASAR = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"DejaPasar",						// Item id
			new PurchaseWithMarket(LA_DEJA_PASAR_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood SOMBRERITO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Sombrerito",						// Item id
			new PurchaseWithMarket(SOMBRERITO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood FAIR_PLAY = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"FairPlay",						// Item id
			new PurchaseWithMarket(FAIR_PLAY_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PASE_ALTO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"PaseAlto",						// Item id
			new PurchaseWithMarket(PASE_ALTO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood DEFENSOR_TIEMPISTA = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"DefTiempista",						// Item id
			new PurchaseWithMarket(DEFENSOR_TIEMPISTA_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood OFFISDE = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Offside",						// Item id
			new PurchaseWithMarket(OFFISDE_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood BOMBAZO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Bombazo",						// Item id
			new PurchaseWithMarket(BOMBAZO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood SIMULA = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Simula",						// Item id
			new PurchaseWithMarket(SIMULA_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PASE_PROFUNDO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"PaseProf",						// Item id
			new PurchaseWithMarket(PASE_PROFUNDO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood SIGA_SIGA = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Siga",						// Item id
			new PurchaseWithMarket(SIGA_SIGA_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood FOUL = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Foul",						// Item id
			new PurchaseWithMarket(FOUL_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood MANO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Mano",						// Item id
			new PurchaseWithMarket(MANO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood TARJETA_AMARILLA = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Amarilla",						// Item id
			new PurchaseWithMarket(TARJETA_AMARILLA_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood CAMBIO = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Cambio",						// Item id
			new PurchaseWithMarket(CAMBIO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood AMAGUE = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Amague",						// Item id
			new PurchaseWithMarket(AMAGUE_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PRESION = new LifetimeVG(
			"Carta Súper Defensa", 						// Name
			"Descripción de carta...", // Description
			"Presion",						// Item id
			new PurchaseWithMarket(PRESION_ID, 0.99)); // Purchase type and gplay identifier
		
		
		
		public static VirtualGood PACK_RUIBAL = new LifetimeVG(
			"Especiales Ruibal", 						// Name
			"Descripción de pack...", // Description
			"ruibal",						// Item id
			new PurchaseWithMarket(PACK_RUIBAL_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_ARBITRO_RIGUROSO_I = new LifetimeVG(
			"Árbitro Riguroso I", 						// Name
			"Descripción de pack...", // Description
			"arbitro_riguroso_1",						// Item id
			new PurchaseWithMarket(PACK_ARBITRO_RIGUROSO_I_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_ARBITRO_RIGUROSO_II = new LifetimeVG(
			"Árbitro Riguroso II", 						// Name
			"Descripción de pack...", // Description
			"arbitro_riguroso_2",						// Item id
			new PurchaseWithMarket(PACK_ARBITRO_RIGUROSO_II_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_JOGO_BONITO_I = new LifetimeVG(
			"Jogo Bonito I", 						// Name
			"Descripción de pack...", // Description
			"jogo_bonito_1",						// Item id
			new PurchaseWithMarket(PACK_JOGO_BONITO_I_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_JOGO_BONITO_II = new LifetimeVG(
			"Jogo Bonito II", 						// Name
			"Descripción de pack...", // Description
			"jogo_bonito_2",						// Item id
			new PurchaseWithMarket(PACK_JOGO_BONITO_II_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_JOGO_BONITO_III = new LifetimeVG(
			"Jogo Bonito III", 						// Name
			"Descripción de pack...", // Description
			"jogo_bonito_3",						// Item id
			new PurchaseWithMarket(PACK_JOGO_BONITO_III_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_JUEGO_TACTICO_I = new LifetimeVG(
			"Juego táctico I", 						// Name
			"Descripción de pack...", // Description
			"juego_tactico_1",						// Item id
			new PurchaseWithMarket(PACK_JUEGO_TACTICO_I_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_JUEGO_TACTICO_II = new LifetimeVG(
			"Juego táctico II", 						// Name
			"Descripción de pack...", // Description
			"juego_tactico_2",						// Item id
			new PurchaseWithMarket(PACK_JUEGO_TACTICO_II_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_ARQUERO_MARAVILLA = new LifetimeVG(
			"Arquero Maravilla", 						// Name
			"Descripción de pack...", // Description
			"arquero_maravilla",						// Item id
			new PurchaseWithMarket(PACK_ARQUERO_MARAVILLA_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_DEFENSOR_AGUERRIDO = new LifetimeVG(
			"Defensor Aguerrido", 						// Name
			"Descripción de pack...", // Description
			"defensor_aguerrido",						// Item id
			new PurchaseWithMarket(PACK_DEFENSOR_AGUERRIDO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_GOLEADOR_LEGENDARIO = new LifetimeVG(
			"Goleador Legendario", 						// Name
			"Descripción de pack...", // Description
			"goleador_legendario",						// Item id
			new PurchaseWithMarket(PACK_GOLEADOR_LEGENDARIO_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_LAS_INVENSIBLES = new LifetimeVG(
			"Las Invensibles", 						// Name
			"Descripción de pack...", // Description
			"las_invencibles",						// Item id
			new PurchaseWithMarket(PACK_LAS_INVENSIBLES_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_LAS_AMATEURS = new LifetimeVG(
			"Las Amateurs", 						// Name
			"Descripción de pack...", // Description
			"las_amateurs",						// Item id
			new PurchaseWithMarket(PACK_LAS_AMATEURS_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_LAS_PROFESIONALES = new LifetimeVG(
			"Las Profesionales", 						// Name
			"Descripción de pack...", // Description
			"las_profesionales",						// Item id
			new PurchaseWithMarket(PACK_LAS_PROFESIONALES_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_ANTIFOULEROS = new LifetimeVG(
			"Anti FOULEROS", 						// Name
			"Descripción de pack...", // Description
			"anti_fouleros",						// Item id
			new PurchaseWithMarket(PACK_ANTIFOULEROS_ID, 0.99)); // Purchase type and gplay identifier
		
		public static VirtualGood PACK_JUEGO_AEREO = new LifetimeVG(
			"Juego Aereo", 						// Name
			"Descripción de pack...", // Description
			"juego_aereo",						// Item id
			new PurchaseWithMarket(PACK_JUEGO_AEREO_ID, 0.99)); // Purchase type and gplay identifier




        public static VirtualCurrency CFC_CURRENCY = new VirtualCurrency(
                "CFC_Moneditas",                // Name
                "",                // Description
                "currency_cfc"                // Item id
                );

        /** IStoreAssets **/

        public int GetVersion()
        {
            return 0;
        }

        public VirtualGood[] GetGoods() {
            return new [] { CARTA_ROJA, CARTA_SUPER_DEFENSA, CANITO, APILADA, ARQUERO_ADELANTADO_AMATEUR,
				ARQUERO_ADELANTADO_PRO, DT_ESTUDIOSO, ARQUERO_HACE_TIEMPO, CABEZAZO, JUGADA_PARADA, LA_SACA_EN_LA_LINEA,
				PRESION_PRO, PISADA, FOUL_RAPIDO, AUTOPASE, AS_BAJO_EL_ARCO, LA_DEJA_PASAR, SOMBRERITO, FAIR_PLAY, PASE_ALTO,
				DEFENSOR_TIEMPISTA, OFFISDE, BOMBAZO, SIMULA, PASE_PROFUNDO, SIGA_SIGA, FOUL, MANO, TARJETA_AMARILLA, CAMBIO,
				AMAGUE, PRESION,
			
				PACK_RUIBAL, PACK_ARBITRO_RIGUROSO_I, PACK_ARBITRO_RIGUROSO_II, PACK_JOGO_BONITO_I, PACK_JOGO_BONITO_II, PACK_JOGO_BONITO_III,
				PACK_JUEGO_TACTICO_I, PACK_JUEGO_TACTICO_II, PACK_ARQUERO_MARAVILLA, PACK_DEFENSOR_AGUERRIDO, PACK_GOLEADOR_LEGENDARIO,
				PACK_LAS_INVENSIBLES, PACK_LAS_AMATEURS, PACK_LAS_PROFESIONALES, PACK_ANTIFOULEROS, PACK_JUEGO_AEREO};
        }

        public VirtualCurrency[] GetCurrencies()
        {
            return new[]{ CFC_CURRENCY };
        }

        public VirtualCurrencyPack[] GetCurrencyPacks() {
            return new VirtualCurrencyPack[]{ };
        }

        public VirtualCategory[] GetCategories() {
            return new VirtualCategory[]{  };
        }
    }
}
